using System.Net;

namespace DalbeZo.Updates
{
    /// <summary>
    /// The state of one web request of a download: the request, its response and a read buffer.
    /// </summary>
    public abstract class WebRequestState
    {
        public byte[] BufferRead;

        public abstract WebRequest request { get; set; }

        public abstract WebResponse response { get; set; }

        protected WebRequestState(int buffSize)
        {
            BufferRead = new byte[buffSize];
        }
    }
}
