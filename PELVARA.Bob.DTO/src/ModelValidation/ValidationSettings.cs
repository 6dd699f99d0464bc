/*
 * Shared numeric limits for validating input: bearer token length 4 to 64, identifiers, money
 * amounts and collection sizes.
 */
namespace PELVARA.Bob.DTO.ModelValidation
{
    public static class ValidationSettings
    {
        public const int MinBearerTokenLength = 4;
        public const int MaxBearerTokenLength = 64;

        /// <summary>
        /// Equals int.MaxValue, the largest value an int id can hold.
        /// </summary>
        public const int MaxIdentifierValue = 2147483647;
        public const int MinIdentifierValue = 0;

        public const int MinMoneyValue = 0;
        public const int MaxMoneyValue = 1999900;

        public const int MinCollectionLengthDefault = 0;
        public const int MaxCollectionLengthDefault = 100;

        public const int MinBearerTokenCollectionLength = 1;
        public const int MaxBearerTokenCollectionLength = 10;
    }
}
