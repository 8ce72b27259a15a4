/*
 * Seven string constants naming register data types; each value repeats its constant's name
 * without the RegType prefix.
 */
namespace GatewaySvc.Helpers
{
    /// <summary>
    /// Типы данных регистров ПБР (RegisterDescription.Type).
    /// </summary>
    public static class Constants
    {
        public const string RegTypeHiByte = "HiByte";
        public const string RegTypeLoByte = "LoByte";
        public const string RegTypeWord = "Word";
        public const string RegTypeSWord = "SWord";
        public const string RegTypeSDword = "SDword";
        public const string RegTypeFix114 = "Fix114";
        public const string RegTypeFloat = "Float";
    }
}
