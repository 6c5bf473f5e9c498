/*
 * Describes a session that holds a current view, with each view created by a factory delegate.
 */
using System;
using Plugin.App.Wpf.Views;

namespace Plugin.App.Wpf {
    public interface IViewSession {
        IView CurrentView { get; }
        void Close();
        void ShowView(Func<IView> viewGenerator);
        void Start(Func<IView> viewGenerator);
    }
}
