/*
 * Immutable pair of an enabled flag and an integer result code, both set only by the constructor.
 */
namespace RenroDex.Licensing.Util {
    internal class FeatureStatus {
        public readonly bool Enabled;
        public readonly int ResultCode;

        public FeatureStatus(bool enabled, int resultCode) {
            Enabled = enabled;
            ResultCode = resultCode;
        }
    }
}
