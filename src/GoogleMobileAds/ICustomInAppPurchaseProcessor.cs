namespace GoogleMobileAds
{
    namespace Api
    {
        /// <summary>
        /// Interface implemented by all in-app processors.
        /// </summary>
        public interface ICustomInAppPurchaseProcessor
        {
            /// <summary>
            /// Called to process a in-app purchase action.
            /// </summary>
            /// <param name="purchase">Represents an in-app purchase action.</param>
            void ProcessInAppPurchase(ICustomInAppPurchase purchase);
        }
    }
}
