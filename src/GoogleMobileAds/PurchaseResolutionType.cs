namespace GoogleMobileAds
{
	namespace Api
	{
		/// <summary>
		/// Enumerates the possible kinds of resolutions to an in-app purchase that an Ad can provide.
		/// </summary>
		public enum PurchaseResolutionType
		{
			/// <summary>
			/// The purchase resulted in an failure.
			/// </summary>
			Failure = 0,

            /// <summary>
            /// The purchase resulted in a success.
            /// </summary>
            Success = 1,

			/// <summary>
			/// The purchase resulted in being cancelled.
			/// </summary>
			Cancelled = 2,

			/// <summary>
			/// The purchase resulted in an invalid product.
			/// </summary>
            InvalidProduct = 3
		}
	}
}
