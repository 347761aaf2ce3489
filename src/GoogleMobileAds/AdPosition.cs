namespace GoogleMobileAds
{
    namespace Api
    {
        /// <summary>
        /// Specifies constants for overlay positioning.
        /// </summary>
        public enum AdPosition
        {
            /// <summary>
            /// Positions an Ad overlay at the top of the screen.
            /// </summary>
            Top = 0,

            /// <summary>
            /// Positions an Ad overlay at the bottom of the screen.
            /// </summary>
            Bottom,

            /// <summary>
            /// Positions an Ad overlay at the top left of the screen.
            /// </summary>
            TopLeft,

            /// <summary>
            /// Positions an Ad overlay at the top right of the screen.
            /// </summary>
            TopRight,

            /// <summary>
            /// Positions an Ad overlay at the bottom left of the screen.
            /// </summary>
            BottomLeft,

            /// <summary>
            /// Positions an Ad overlay at the bottom right of the screen.
            /// </summary>
            BottomRight
        }
    }
}
