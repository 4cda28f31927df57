/*
 * Callback signatures that receive a property's old and new values, optionally with the sender.
 */
namespace SYDENOR.SmartSPC.Common.BaseNotify
{
    public delegate void RaisePropertyChangedDelegateWithSender<T>(object sender, T oldValue,T newValue);

    public delegate void RaisePropertyChangedDelegate<T>(T oldValue, T newValue);
}
