/*
 * Contract for converting an event argument, with a parameter, into another object.
 */
namespace SYDENOR.SmartSPC.Common.Command
{
    public interface IEventArgsConverter
    {
        object Convert(object value, object parameter);
    }
}
