using GoogleMobileAds.Api;

namespace GoogleMobileAds
{
    namespace Api
    {
        /// <summary>
        /// Interface implemented by all in-app purchase resolution implementations.
        /// </summary>
        public interface ICustomInAppPurchase
        {
            /// <summary>
            /// ProductId names the item. The outcome is reported back through RecordResolution as a
            /// PurchaseResolutionType.
            /// </summary>
            string ProductId
            {
                get;
            }

            /// <summary>
            /// Called to record the in-app purchase resolution action.
            /// </summary>
            /// <param name="resolution">Reflects the type of resolution the action resulted in.</param>
            void RecordResolution(PurchaseResolutionType resolution);
        }
    }
}
