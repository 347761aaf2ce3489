namespace GoogleMobileAds
{
    namespace Api
    {

        /// <summary>
        /// Interface implemented by all default in-app processors.
        /// </summary>
        public interface IDefaultInAppPurchaseProcessor
        {
            /// <summary>
            /// Called to process a completed in-app purchase action.
            /// </summary>
            /// <param name="result">Represents an completed in-app purchase action.</param>
            void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

            /// <summary>
            /// Called to check if the in-app purchase is still a valid purchase.
            /// </summary>
            /// <param name="sku">Represents the name of the product pass when purchasing.</param>
            bool IsValidPurchase(string sku);

            /// <summary>
            /// Get the Android public key for the purchase.
            /// </summary>
            string AndroidPublicKey
            {
                // Only a getter is declared, so callers can read the key but cannot set it through
                // this interface.
                get;
            }
        }
    }
}
