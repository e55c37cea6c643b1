/*
 * A named field record whose ID is a new random Guid for each instance; FieldName starts null.
 */
using System;

namespace DalbeZo.Views.FieldFileSelector
{
    public class VirtualField
    {
        public VirtualField()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public String FieldName { get; set; }
    }
}
