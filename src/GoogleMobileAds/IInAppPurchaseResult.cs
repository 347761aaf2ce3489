using GoogleMobileAds.Api;

namespace GoogleMobileAds
{
    namespace Api
    {
        /// <summary>
        /// Interface implemented by all in-app purchase result from in-app processors.
        /// </summary>
        public interface IInAppPurchaseResult
        {
            /// <summary>
            /// ProductId names the purchased item. FinishPurchase completes that purchase.
            /// </summary>
            string ProductId
            {
                get;
            }
            /// <summary>
            /// Called to finish the purchase.
            /// </summary>
            void FinishPurchase();
        }
    }
}
