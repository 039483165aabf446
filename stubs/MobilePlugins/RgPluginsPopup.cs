// Stand-in for the Rg.Plugins.Popup package (popup pages over the navigation), not served here.
// XAML names it as clr-namespace:...;assembly=Rg.Plugins.Popup: the XmlnsDefinition lines map those names here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Rg.Plugins.Popup.Pages;assembly=Rg.Plugins.Popup", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("clr-namespace:Rg.Plugins.Popup.Animations;assembly=Rg.Plugins.Popup", "Rg.Plugins.Popup.Animations")]

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// This does nothing here, unlike the package, whose Init sets up its platform part before
        /// any popup can be shown.
        /// </summary>
        public static void Init() { }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }

    public interface IPopupAnimation { }

    // Values only: a headless host draws nothing, so the animation is not played.
    public class ScaleAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
    }
}

// A namespace the app only names in a using line.
namespace Rg.Plugins.Popup.Events { class NamespaceOnly { } }

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public Animations.IPopupAnimation Animation { get; set; } = new Animations.ScaleAnimation();
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        protected virtual void OnAppearingAnimationBegin() { }
        protected virtual void OnAppearingAnimationEnd() { }
        protected virtual void OnDisappearingAnimationBegin() { }
        protected virtual void OnDisappearingAnimationEnd() { }
        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

        /// <summary>
        /// The hooks run back to back around SendAppearing, and the push's animate argument is not
        /// used. The package plays the page's Animation between the begin and end hooks when
        /// animate is true.
        /// </summary>
        internal void Appear()
        {
            OnAppearingAnimationBegin();
            SendAppearing();
            OnAppearingAnimationEnd();
        }

        internal void Disappear()
        {
            OnDisappearingAnimationBegin();
            SendDisappearing();
            OnDisappearingAnimationEnd();
        }

        // A tap outside the popup: what the platform part sends.
        public async Task SendBackgroundClick()
        {
            if (OnBackgroundClicked() && PopupNavigation.Instance.PopupStack.Contains(this))
                await PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();

        // Raised when a popup is pushed or removed (a host shows the top one).
        public static event EventHandler StackChanged;

        internal static void OnStackChanged() => StackChanged?.Invoke(Instance, EventArgs.Empty);
    }

    // Popups are kept on their own stack over the application's pages; the top one is the page shown.
    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (stack.Contains(page)) throw new InvalidOperationException("The page has been pushed already.");
            page.Parent = Application.Current;
            stack.Add(page);
            page.Appear();
            PopupNavigation.OnStackChanged();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0) throw new IndexOutOfRangeException("No page in the popup stack.");
            return RemovePageAsync(stack.Last(), animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in stack.ToList())
                await RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!stack.Remove(page)) throw new InvalidOperationException("The page is not in the popup stack.");
            page.Disappear();
            page.Parent = null;
            PopupNavigation.OnStackChanged();
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);
        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true) => PopupNavigation.Instance.PopAllAsync(animate);
    }
}
