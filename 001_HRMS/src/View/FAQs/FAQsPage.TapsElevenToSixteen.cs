/*
 * Gives six FAQ answer panels, numbered eleven to sixteen, accordion behaviour on a Xamarin.Forms
 * page: each handler opens or closes its own panel and flips its plus or minus icon. After any of
 * these handlers runs, its own panel is the only one of the page's twenty-one panels that can
 * still be visible. Every handler has the same two steps in a fixed order. First, an if/else reads
 * its own panel's IsVisible and either collapses or expands it. Second, a block that runs on both
 * paths hides the other twenty panels. The handlers keep no state of their own; they read and
 * write only the panels' IsVisible and the icons' Source, using AppResources.ImgPlus for closed
 * and ImgMinus for open.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.FAQs
{
    public partial class FAQsPage : ContentPage
    {
        

        /// <summary>
        /// Event handler for panel 11. Example: FAQStack11 is hidden and panel 3 is open. The else
        /// branch shows 11, sets its icon to minus and resets the other twenty icons to plus. The
        /// block below then hides FAQStack3 and the rest, so 11 is the only open panel. A second
        /// tap takes the if branch and closes 11 again.
        /// </summary>
        private void FAQ_StackTap11_Tapped(object sender, EventArgs e)
        {
            // This check reads the panel's state before anything is written. The hide block below
            // leaves FAQStack11 out, so the result of this decision is kept.
            if (FAQStack11.IsVisible == true)
            {
                // Only this panel's icon is changed on the collapse path. Every other icon keeps
                // the source it already had.
                Expnd_FAQImg11.Source = AppResources.ImgPlus;
                FAQStack11.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg11.Source = AppResources.ImgMinus;
                FAQStack11.IsVisible = true;

                // These twenty icons are the unnumbered one plus numbers 1 to 20, minus 11.
                // Resetting them here means no icon still shows minus for a panel that the block
                // below is about to close.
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
                Expnd_FAQImg12.Source = AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }

            // This runs on both paths. It hides twenty stacks: 1 to 10, the unnumbered FAQStack in
            // the slot where 11 would be, and 12 to 20. If a panel is added to the page, it must
            // be added to this list and to the icon list in every handler, or it can stay open
            // beside another panel.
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
            FAQStack.IsVisible = false;
            FAQStack12.IsVisible = false;
            FAQStack13.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;

        }

        /// <summary>
        /// Event handler for panel 12, with the same toggle-then-hide order as panel 11. Example:
        /// if 12 is already open, the if branch hides it and sets its icon to plus. The block below
        /// hides the other twenty stacks, which leaves every listed panel closed.
        /// </summary>
        private void FAQ_StackTap12_Tapped(object sender, EventArgs e)
        {
            // This decision uses the state from before the tap. FAQStack12 is missing from the
            // hide list below, so an expand done here is not undone.
            if (FAQStack12.IsVisible == true)
            {
                Expnd_FAQImg12.Source = AppResources.ImgPlus;
                FAQStack12.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg12.Source = AppResources.ImgMinus;
                FAQStack12.IsVisible = true;
                // On expand, every other icon is reset to plus: the unnumbered one and 1 to 20
                // except 12. This matches the panels closed below.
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
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }
            // This block hides every stack except FAQStack12, with the unnumbered FAQStack in
            // twelve's slot. It runs whether 12 was just opened or closed.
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
            FAQStack.IsVisible = false;
            FAQStack13.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Event handler for panel 13. It mirrors the handlers above, with only the index of its
        /// own stack and icon changed.
        /// </summary>
        private void FAQ_StackTap13_Tapped(object sender, EventArgs e)
        {
            // If panel 13 is showing, the tap closes it. Otherwise the tap opens it and closes all
            // the others.
            if (FAQStack13.IsVisible == true)
            {
                Expnd_FAQImg13.Source = AppResources.ImgPlus;
                FAQStack13.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg13.Source = AppResources.ImgMinus;
                FAQStack13.IsVisible = true;
                // These lines reset twenty icons to plus, skipping Expnd_FAQImg13, which was just
                // set to minus.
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
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }
            // The hide list leaves out FAQStack13 and puts the unnumbered FAQStack in its slot.
            // Panel 13's new state therefore survives, and every other panel ends up hidden.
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
            FAQStack.IsVisible = false;
            FAQStack14.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Event handler for panel 14, with the same two-step shape. Example: with panel 14 closed,
        /// one tap opens 14, gives it a minus icon, resets twenty icons to plus and hides the
        /// twenty other stacks.
        /// </summary>
        private void FAQ_StackTap14_Tapped(object sender, EventArgs e)
        {
            // The expand or collapse choice depends only on FAQStack14's current visibility. The
            // states of the other panels play no part in it.
            if (FAQStack14.IsVisible == true)
            {
                Expnd_FAQImg14.Source = AppResources.ImgPlus;
                FAQStack14.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg14.Source = AppResources.ImgMinus;
                FAQStack14.IsVisible = true;
                // The reset covers the unnumbered icon and numbers 1 to 20 except 14. That is
                // twenty icons, matching the twenty stacks hidden below.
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
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }
            // FAQStack14 is the one stack omitted here. Listing it would hide the panel that the
            // expand path has just shown.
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
            FAQStack.IsVisible = false;
            FAQStack15.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Event handler for panel 15, built the same way as its neighbours.
        /// </summary>
        private void FAQ_StackTap15_Tapped(object sender, EventArgs e)
        {
            // An open panel 15 is collapsed. A closed one is expanded, and expanding also closes
            // all the others.
            if (FAQStack15.IsVisible == true)
            {
                Expnd_FAQImg15.Source = AppResources.ImgPlus;
                FAQStack15.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg15.Source = AppResources.ImgMinus;
                FAQStack15.IsVisible = true;
                // These lines reset twenty icons, skipping Expnd_FAQImg15, so that only panel 15
                // shows minus after an expand.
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
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }
            // This block runs on both paths and hides twenty stacks, with the unnumbered FAQStack
            // standing in the fifteenth position. After a collapse, no listed panel remains
            // visible.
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
            FAQStack.IsVisible = false;
            FAQStack16.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Event handler for panel 16, the last in this group, with the same toggle and then
        /// hide-others pattern.
        /// </summary>
        private void FAQ_StackTap16_Tapped(object sender, EventArgs e)
        {
            // The state is read before the writes below. A tap on an open panel 16 only closes it;
            // a tap on a closed one opens it and shuts every other panel.
            if (FAQStack16.IsVisible == true)
            {
                Expnd_FAQImg16.Source = AppResources.ImgPlus;
                FAQStack16.IsVisible = false;
            }
            else
            {
                Expnd_FAQImg16.Source = AppResources.ImgMinus;
                FAQStack16.IsVisible = true;
                // These lines reset twenty icons to plus, skipping Expnd_FAQImg16.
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
                Expnd_FAQImg17.Source = AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResources.ImgPlus;
            }
            // The hide list skips FAQStack16 and includes the unnumbered FAQStack in its place.
            // This keeps panel 16's toggled state and leaves it as the only panel that can still
            // be open.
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
            FAQStack.IsVisible = false;
            FAQStack17.IsVisible = false;
            FAQStack18.IsVisible = false;
            FAQStack19.IsVisible = false;
            FAQStack20.IsVisible = false;
        }

    }
}
