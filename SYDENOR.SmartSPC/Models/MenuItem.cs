/*
 * Describes one menu entry. The constructor sets the title, type, parent, command and icon once,
 * and only the class can change them later. IsSelected is the one value that goes through
 * SetValue. Children can be filled after construction.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using SYDENOR.SmartSPC.Common;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One entry of the main menu tree. Clicking it runs Command with the item itself as the
    /// parameter.
    /// </summary>
    public class MenuItem : BindableAndDisposable
    {
        #region Properties
        public string Title { get; private set; }

        public MenuType MenuType { get; private set; }

        public MenuItem Parent { get; private set; }

        public ICommand Command { get; private set; }

        public ImageSource Icon { get; private set; }

        public ObservableCollection<MenuItem> Children { get; } = new ObservableCollection<MenuItem>();

        /// <summary>
        /// Worked out from Children each time it is read, not stored.
        /// </summary>
        public int ChildrenCount => Children.Count;

        private bool _IsSelected;
        public bool IsSelected
        {
            get => _IsSelected;
            set => SetValue(ref _IsSelected, value);
        }
        #endregion

        public MenuItem(string title, MenuType type, MenuItem parent, ICommand command, ImageSource icon, bool selected)
        {
            Title = title;
            MenuType = type;
            Parent = parent;
            Command = command;
            Icon = icon;
            // Unlike the fields above, this assignment goes through the setter, so SetValue
            // handles the starting selection.
            IsSelected = selected;
        }
    }
}
