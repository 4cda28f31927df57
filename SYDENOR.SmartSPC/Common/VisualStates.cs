/*
 * Constant names for a message-box visual state group and its four button-layout states.
 */
namespace SYDENOR.SmartSPC.Common
{
    internal static class VisualStates
    {
        public const string MessageBoxButtonsGroup = "MessageBoxButtonsGroup";
        public const string OK = "OK";
        public const string OKCancel = "OKCancel";
        public const string YesNo = "YesNo";
        public const string YesNoCancel = "YesNoCancel";
    }
}
