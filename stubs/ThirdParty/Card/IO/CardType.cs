namespace Card.IO
{
    /// <summary>
    /// Stand-in for card.io's card type: the brand told by the number's prefix, with its number
    /// and CVV lengths and display name. A number too short to tell, or of another brand, is
    /// Unknown, whose lengths are -1.
    /// </summary>
    public sealed class CardType
    {
        private static readonly CardType Amex = new CardType("AmEx", 15, 4);
        private static readonly CardType Discover = new CardType("Discover", 16, 3);
        private static readonly CardType Jcb = new CardType("JCB", 16, 3);
        private static readonly CardType Mastercard = new CardType("MasterCard", 16, 3);
        private static readonly CardType Visa = new CardType("Visa", 16, 3);
        private static readonly CardType Unknown = new CardType("Unknown", -1, -1);

        /// <summary>
        /// Prefix ranges, first and last of equal length, and the brand they belong to.
        /// </summary>
        private static readonly (string First, string Last, CardType Type)[] Prefixes =
        {
            ("34", "34", Amex),
            ("37", "37", Amex),
            ("6011", "6011", Discover),
            ("622126", "622925", Discover),
            ("644", "649", Discover),
            ("65", "65", Discover),
            ("3528", "3589", Jcb),
            ("51", "55", Mastercard),
            ("2221", "2720", Mastercard),
            ("4", "4", Visa)
        };

        private readonly string _displayName;
        private readonly int _numberLength;
        private readonly int _cvvLength;

        private CardType(string displayName, int numberLength, int cvvLength)
        {
            _displayName = displayName;
            _numberLength = numberLength;
            _cvvLength = cvvLength;
        }

        /// <summary>
        /// The English name whatever the locale asked for.
        /// </summary>
        public string GetDisplayName(string languageOrLocale) => _displayName;

        public int NumberLength() => _numberLength;

        public int CvvLength() => _cvvLength;

        internal static CardType FromCardNumber(string cardNumber)
        {
            foreach ((string first, string last, CardType type) in Prefixes)
            {
                if (cardNumber?.Length >= first.Length)
                {
                    string prefix = cardNumber.Substring(0, first.Length);
                    if (string.CompareOrdinal(prefix, first) >= 0 && string.CompareOrdinal(prefix, last) <= 0)
                    {
                        return type;
                    }
                }
            }
            return Unknown;
        }
    }
}
