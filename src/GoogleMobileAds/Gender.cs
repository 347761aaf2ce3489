namespace GoogleMobileAds
{
    namespace Api
    {
        /// <summary>
        /// Sets an Ad targeting option for the publisher's audience's gender.
        /// </summary>
        public enum Gender
        {
            /// <summary>
            /// A value that indicates that the publisher has not specified the gender for which their
            /// content should be targeted.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// A value that indicates that the publisher wants their content to be viewed by males.
            /// </summary>
            Male,

            /// <summary>
            /// A value that indicates that the publisher wants their content to be viewed by females.
            /// </summary>
            Female
        }
    }
}
