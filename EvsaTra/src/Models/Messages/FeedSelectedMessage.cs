using GalaSoft.MvvmLight.Messaging;
using EvsaTra.Api.Models.Feed;

namespace EvsaTra.Models.Messages
{
    /// <summary>
    /// Defines the <see cref="FeedSelectedMessage" />
    /// </summary>
    public class FeedSelectedMessage : GenericMessage<Feed>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedSelectedMessage"/> class.
        /// </summary>
        /// <param name="content">The content<see cref="Feed"/>.</param>
        public FeedSelectedMessage(Feed content)
            : base(content)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedSelectedMessage"/> class.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="content">The content<see cref="Feed"/>.</param>
        public FeedSelectedMessage(object sender, Feed content)
            : base(sender, content)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedSelectedMessage"/> class.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="target">The target<see cref="object"/>.</param>
        /// <param name="content">The content<see cref="Feed"/>.</param>
        public FeedSelectedMessage(object sender, object target, Feed content)
            : base(sender, target, content)
        {
        }

        #endregion
    }
}
