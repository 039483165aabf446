/*
 * Handles taps on four FAQ entries of an expand-and-collapse FAQ list, and handles the hardware
 * back button. Each tap handler toggles its own answer panel and its plus/minus icon. When it
 * opens its panel, it also resets every other entry's icon to the plus image. In both branches it
 * then hides every other panel, so after any of these taps at most one of the named answer panels
 * is visible. The four handlers differ only in which numbered panel and icon they treat as their
 * own. The back button replaces the whole page with a new menu root instead of stepping back.
 */
using System;
using System.Net.Http;
using HRMS.AppResource;
// using HRMS.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// using HRMS.ServiceControl;
using System.Security.Cryptography.X509Certificates;
using FFImageLoading.Forms;
using Plugin.Media.Abstractions;
using Plugin.Media;
// using HRMS.Common.Models;
using System.Net.Http.Headers;
// using HRMS.View.AppLoader;
// using HRMS.View.Homes;
using HRMS.View.MenuMaster;
// using static HRMS.ServiceControl.HRMSService;

namespace HRMS.View.FAQs
{
    public partial class FAQsPage : ContentPage
    {
        /// <summary>
        /// Runs when entry 17's header is tapped. Example: with entry 5 open, tapping 17 takes the
        /// else branch. That shows FAQStack17 with the minus icon and sets Expnd_FAQImg5 back to
        /// plus, and the block after the branch hides FAQStack5.
        /// </summary>
        private void FAQ_StackTap17_Tapped(object sender, EventArgs e)
        {
            // The panel's current visibility picks the branch, so a second tap on an open entry
            // closes it instead of reopening it.
            if (FAQStack17.IsVisible)
            {
                // The collapse path changes only this entry's own icon. The other icons are not
                // touched in this branch.
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                FAQStack17.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg17.Source = AppResources.ImgMinus;
                FAQStack17.IsVisible = true;

                // Resets every other icon, including the unnumbered Expnd_FAQImg, so a previously
                // open entry no longer shows minus. Expnd_FAQImg17 is left out of the list so the
                // minus just set is not overwritten.
                Expnd_FAQImg.Source = AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }

            // This runs after both branches. It covers the unnumbered FAQStack and every numbered
            // panel except FAQStack17. Adding 17 here would hide the answer the else branch has
            // just opened.
            FAQStack1.IsVisible = false;
            FAQStack2.IsVisible = false;
            FAQStack3.IsVisible = false;
            FAQStack4.IsVisible = false;
            FAQStack5.IsVisible = false;
            FAQStack6.IsVisible = false;
            FAQStack7.IsVisible = false;
            FAQStack8.IsVisible = false;
            FAQStack9.IsVisible = false;
            FAQStack10.IsVisible = false;
            FAQStack11.IsVisible = false;
            FAQStack12.IsVisible = false;
            FAQStack13.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Same toggle as entry 17, but for FAQStack18 and Expnd_FAQImg18. In each of these
        /// handlers, both lists must skip the handler's own number and include the unnumbered
        /// controls. Adding or removing an entry therefore means editing the lists in each handler.
        /// </summary>
        private void FAQ_StackTap18_Tapped(object sender, EventArgs e)
        {
            if (FAQStack18.IsVisible)
            {
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                FAQStack18.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg18.Source = AppResources.ImgMinus;
                FAQStack18.IsVisible = true;

                // Expnd_FAQImg18 is the only icon absent here, because it was just set to minus.
                Expnd_FAQImg.Source = AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }

            // FAQStack18 is skipped so the panel opened above stays visible. FAQStack17 is hidden,
            // which closes it if it was the open entry. On the collapse path, this block still
            // runs but only hides panels other than 18.
            FAQStack1.IsVisible = false;
            FAQStack2.IsVisible = false;
            FAQStack3.IsVisible = false;
            FAQStack4.IsVisible = false;
            FAQStack5.IsVisible = false;
            FAQStack6.IsVisible = false;
            FAQStack7.IsVisible = false;
            FAQStack8.IsVisible = false;
            FAQStack9.IsVisible = false;
            FAQStack10.IsVisible = false;
            FAQStack11.IsVisible = false;
            FAQStack12.IsVisible = false;
            FAQStack13.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Toggle for entry 19, built the same way as the handlers above with FAQStack19 and
        /// Expnd_FAQImg19 as its own controls.
        /// </summary>
        private void FAQ_StackTap19_Tapped(object sender, EventArgs e)
        {
            if (FAQStack19.IsVisible)
            {
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                FAQStack19.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg19.Source = AppResources.ImgMinus;
                FAQStack19.IsVisible = true;

                // Every icon except Expnd_FAQImg19 returns to plus, so only the tapped entry shows
                // minus.
                Expnd_FAQImg.Source = AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }

            // The unnumbered FAQStack sits between FAQStack18 and FAQStack20 in this list, where
            // FAQStack19 would otherwise be. The order of these assignments has no effect, since
            // each one only sets a panel to hidden.
            FAQStack1.IsVisible = false;
            FAQStack2.IsVisible = false;
            FAQStack3.IsVisible = false;
            FAQStack4.IsVisible = false;
            FAQStack5.IsVisible = false;
            FAQStack6.IsVisible = false;
            FAQStack7.IsVisible = false;
            FAQStack8.IsVisible = false;
            FAQStack9.IsVisible = false;
            FAQStack10.IsVisible = false;
            FAQStack11.IsVisible = false;
            FAQStack12.IsVisible = false;
            FAQStack13.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack.IsVisible = false;
            FAQStack20.IsVisible = false;
        }
       
        /// <summary>
        /// Toggle for entry 20, again built the same way, with FAQStack20 and Expnd_FAQImg20 as its
        /// own controls.
        /// </summary>
        private void FAQ_StackTap20_Tapped(object sender, EventArgs e)
        {
            if (FAQStack20.IsVisible)
            {
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
                FAQStack20.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg20.Source = AppResources.ImgMinus;
                FAQStack20.IsVisible = true;

                // Resets the unnumbered icon and icons 1 to 19. Expnd_FAQImg20 keeps the minus set
                // two lines earlier.
                Expnd_FAQImg.Source = AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
            }

            // Hides the unnumbered FAQStack and panels 1 to 19, leaving FAQStack20 in whatever
            // state the branch above gave it.
            FAQStack1.IsVisible = false;
            FAQStack2.IsVisible = false;
            FAQStack3.IsVisible = false;
            FAQStack4.IsVisible = false;
            FAQStack5.IsVisible = false;
            FAQStack6.IsVisible = false;
            FAQStack7.IsVisible = false;
            FAQStack8.IsVisible = false;
            FAQStack9.IsVisible = false;
            FAQStack10.IsVisible = false;
            FAQStack11.IsVisible = false;
            FAQStack12.IsVisible = false;
            FAQStack13.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack.IsVisible = false;
        }

        /// <summary>
        /// Overrides the page's hardware back button handling so it returns to the menu instead of
        /// using the default back behaviour.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Builds a new MenuMaster and sets it as the application's main page. This discards
            // this page and anything beneath it rather than going back one step. Which panels were
            // open is not kept, because the FAQ page is dropped.
            App.Current.MainPage = new MenuMaster.MenuMaster(false, "");
          
            // Returning true tells Xamarin.Forms the back press has been handled, so the
            // platform's default back action does not also run after the page swap.
            return true;
        }

    }
}
