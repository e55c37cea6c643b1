/*
 * Event data carrying a product price ID and its product ID, both Guid.Empty by default.
 */
using System;

namespace CropRecordsClientDB
{
    public class ProductPrice_EventArgs : CR_EventArgs
    {
        public Guid ProductPriceID = System.Guid.Empty;
        public Guid ProductID = System.Guid.Empty;

        public ProductPrice_EventArgs()
        {
        }
    }
}
