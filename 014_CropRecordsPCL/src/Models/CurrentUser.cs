using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The signed-in user's session: the service provider built for that user.
    /// </summary>
    public class CurrentUser : ICurrentUser
    {
        public CurrentUser(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        public IServiceProvider ServiceProvider { get; }
    }
}
