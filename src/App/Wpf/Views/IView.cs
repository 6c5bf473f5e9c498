/*
 * Abstracts a window-like view with its dispatcher, data context, modal display and closing.
 */
using System.Windows.Threading;

namespace Plugin.App.Wpf.Views {
    public interface IView {
        Dispatcher Dispatcher { get; }
        object DataContext { get; set; }
        bool? ShowDialog();
        void Close();
    }
}
