/*
 * View model for a popup window that exposes one swappable ContentModel, with assignments passed
 * through the base class's SetValue helper.
 */
using SYDENOR.SmartSPC.Common.BaseNotify;
using SYDENOR.SmartSPC.Models;

namespace SYDENOR.SmartSPC
{
    public class PopupWindowViewModel : BindableAndDisposable
    {
        ContentModel _CurrentViewModel;
        public ContentModel CurrentViewModel { get => _CurrentViewModel; set => SetValue(ref _CurrentViewModel, value); }

        public PopupWindowViewModel()
        {
        }
    }
}
