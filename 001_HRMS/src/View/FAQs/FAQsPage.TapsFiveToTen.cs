/*
 * Handles taps on the FAQ entries numbered 5 through 10 as an accordion. Each handler opens or
 * shuts its own answer panel, then hides every other panel it names, so at most one of them is
 * left open. A panel's open state lives only in its IsVisible flag, which is read at the start of
 * each tap to choose a branch. Its paired icon shows the minus image while open and the plus image
 * while shut. The handlers share the same panels and icons but never call each other, and they
 * ignore sender and e, so only the handler that runs tells which entry was tapped.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.FAQs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQsPage : ContentPage
    {

        /// <summary>
        /// Toggles entry 5. Example: with panel 7 open and panel 5 shut, a tap takes the else
        /// branch and shows panel 5 with the minus icon. It also resets icon 7 and the rest to
        /// plus, and the closing block then hides panel 7, leaving only panel 5 open.
        /// </summary>
        private void FAQ_StackTap5_Tapped(object sender, EventArgs e)
        {
            // IsVisible doubles as the open flag. An open panel is collapsed here, and only its
            // own icon goes back to plus, because the closing block below hides the other panels
            // in either branch.
            if (FAQStack5.IsVisible == true) { Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus; FAQStack5.IsVisible = false; }
            else
            {
                // Opening branch: the minus icon marks the one open entry. The following lines put
                // every other icon back to plus, the unnumbered Expnd_FAQImg included, so no icon
                // keeps showing minus for a panel that is about to be hidden.
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgMinus; FAQStack5.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResource.AppResources.ImgPlus;
            }

            // Runs after both branches and hides every panel except FAQStack5, whose state the
            // branch above has just set; this is what closes whatever entry was open before. The
            // unnumbered FAQStack is in the list as well, and dropping any line here would let two
            // panels show at once.
            this.FAQStack1.IsVisible = false;
            this.FAQStack2.IsVisible = false;
            this.FAQStack3.IsVisible = false;
            this.FAQStack4.IsVisible = false;
            this.FAQStack.IsVisible = false;
            this.FAQStack6.IsVisible = false;
            this.FAQStack7.IsVisible = false;
            this.FAQStack8.IsVisible = false;
            this.FAQStack9.IsVisible = false;
            this.FAQStack10.IsVisible = false;
            this.FAQStack11.IsVisible = false;
            this.FAQStack12.IsVisible = false;
            this.FAQStack13.IsVisible = false;
            this.FAQStack14.IsVisible = false;
            this.FAQStack15.IsVisible = false;
            this.FAQStack16.IsVisible = false;
            this.FAQStack17.IsVisible = false;
            this.FAQStack18.IsVisible = false;
            this.FAQStack19.IsVisible = false;
            this.FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Same toggle for entry 6; it differs from the handler above only in which panel and icon
        /// it sets and skips. Two taps in a row first open panel 6, then find IsVisible true,
        /// restore the plus icon and hide it again.
        /// </summary>
        private void FAQ_StackTap6_Tapped(object sender, EventArgs e)
        {
            // Collapsing panel 6 leaves the other icons untouched; after an earlier open they
            // already read plus, because the opening branch of whichever handler ran reset them.
            if (FAQStack6.IsVisible == true) { Expnd_FAQImg6.Source = AppResource.AppResources.ImgPlus; FAQStack6.IsVisible = false; }
            else
            {
                // Expnd_FAQImg6 is missing from the reset list that follows. Listing it there
                // would overwrite the minus just assigned, so an open panel would show a plus
                // icon.
                Expnd_FAQImg6.Source = AppResource.AppResources.ImgMinus; FAQStack6.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResource.AppResources.ImgPlus;
            }

            // FAQStack6 is left out of this list on purpose, since hiding it here would undo the
            // opening done just above; every other panel is hidden, as in the other handlers.
            this.FAQStack1.IsVisible = false;
            this.FAQStack2.IsVisible = false;
            this.FAQStack3.IsVisible = false;
            this.FAQStack4.IsVisible = false;
            this.FAQStack5.IsVisible = false;
            this.FAQStack.IsVisible = false;
            this.FAQStack7.IsVisible = false;
            this.FAQStack8.IsVisible = false;
            this.FAQStack9.IsVisible = false;
            this.FAQStack10.IsVisible = false;
            this.FAQStack11.IsVisible = false;
            this.FAQStack12.IsVisible = false;
            this.FAQStack13.IsVisible = false;
            this.FAQStack14.IsVisible = false;
            this.FAQStack15.IsVisible = false;
            this.FAQStack16.IsVisible = false;
            this.FAQStack17.IsVisible = false;
            this.FAQStack18.IsVisible = false;
            this.FAQStack19.IsVisible = false;
            this.FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Toggle for entry 7. If entry 5 was open, the tap shows panel 7 with minus, turns icon 5
        /// back to plus, and the block at the end hides panel 5.
        /// </summary>
        private void FAQ_StackTap7_Tapped(object sender, EventArgs e)
        {
            // The branch depends only on panel 7's current visibility, not on which panel was open
            // before, so a tap on an open entry always closes it.
            if (FAQStack7.IsVisible == true) { Expnd_FAQImg7.Source = AppResource.AppResources.ImgPlus; FAQStack7.IsVisible = false; }
            else
            {
                // The icons are reset in the else branch only, so after a collapse the icon state
                // depends on earlier taps having left the other icons at plus.
                Expnd_FAQImg7.Source = AppResource.AppResources.ImgMinus; FAQStack7.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResource.AppResources.ImgPlus;
            }

            // Hiding is unconditional: panels that are already hidden are simply set to false
            // again, so the block needs no check of which entry was open.
            this.FAQStack1.IsVisible = false;
            this.FAQStack2.IsVisible = false;
            this.FAQStack3.IsVisible = false;
            this.FAQStack4.IsVisible = false;
            this.FAQStack5.IsVisible = false;
            this.FAQStack6.IsVisible = false;
            this.FAQStack.IsVisible = false;
            this.FAQStack8.IsVisible = false;
            this.FAQStack9.IsVisible = false;
            this.FAQStack10.IsVisible = false;
            this.FAQStack11.IsVisible = false;
            this.FAQStack12.IsVisible = false;
            this.FAQStack13.IsVisible = false;
            this.FAQStack14.IsVisible = false;
            this.FAQStack15.IsVisible = false;
            this.FAQStack16.IsVisible = false;
            this.FAQStack17.IsVisible = false;
            this.FAQStack18.IsVisible = false;
            this.FAQStack19.IsVisible = false;
            this.FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Toggle for entry 8, with the same three steps: check its own panel, set its own icon and
        /// visibility, then hide all the rest.
        /// </summary>
        private void FAQ_StackTap8_Tapped(object sender, EventArgs e)
        {
            // When panel 8 is open, this single line both restores its plus icon and hides it; the
            // other panels are then hidden below, which leaves every listed panel shut.
            if (FAQStack8.IsVisible == true) { Expnd_FAQImg8.Source = AppResource.AppResources.ImgPlus; FAQStack8.IsVisible = false; }
            else
            {
                // ImgMinus and ImgPlus come from AppResource.AppResources and are assigned
                // straight to Source, so changing those resources changes the icons in every
                // handler at once.
                Expnd_FAQImg8.Source = AppResource.AppResources.ImgMinus; FAQStack8.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResource.AppResources.ImgPlus;
            }

            // Panel 8 is the only one skipped here; panels 1 to 7, 9 to 20 and the unnumbered
            // FAQStack are all hidden.
            this.FAQStack1.IsVisible = false;
            this.FAQStack2.IsVisible = false;
            this.FAQStack3.IsVisible = false;
            this.FAQStack4.IsVisible = false;
            this.FAQStack5.IsVisible = false;
            this.FAQStack6.IsVisible = false;
            this.FAQStack7.IsVisible = false;
            this.FAQStack.IsVisible = false;
            this.FAQStack9.IsVisible = false;
            this.FAQStack10.IsVisible = false;
            this.FAQStack11.IsVisible = false;
            this.FAQStack12.IsVisible = false;
            this.FAQStack13.IsVisible = false;
            this.FAQStack14.IsVisible = false;
            this.FAQStack15.IsVisible = false;
            this.FAQStack16.IsVisible = false;
            this.FAQStack17.IsVisible = false;
            this.FAQStack18.IsVisible = false;
            this.FAQStack19.IsVisible = false;
            this.FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Toggle for entry 9. Tapping 9 while 8 is open ends with panel 9 shown, icon 8 back at
        /// plus, and panel 8 hidden by the final block.
        /// </summary>
        private void FAQ_StackTap9_Tapped(object sender, EventArgs e)
        {
            // The comparison with true reads the same flag the final blocks of the other handlers
            // set to false, so a panel hidden by another entry's tap opens on its next tap here.
            if (FAQStack9.IsVisible == true) { Expnd_FAQImg9.Source = AppResource.AppResources.ImgPlus; FAQStack9.IsVisible = false; }
            else
            {
                // The order of the sibling resets does not matter, since each line only sets one
                // icon to plus; only the tapped icon's minus must not be overwritten.
                Expnd_FAQImg9.Source = AppResource.AppResources.ImgMinus; FAQStack9.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg10.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResource.AppResources.ImgPlus;
            }

            // The list hides panels numbered above and below 9, so opening entry 9 also closes any
            // open entry handled elsewhere, as long as that panel is named here.
            this.FAQStack1.IsVisible = false;
            this.FAQStack2.IsVisible = false;
            this.FAQStack3.IsVisible = false;
            this.FAQStack4.IsVisible = false;
            this.FAQStack5.IsVisible = false;
            this.FAQStack6.IsVisible = false;
            this.FAQStack7.IsVisible = false;
            this.FAQStack8.IsVisible = false;
            this.FAQStack.IsVisible = false;
            this.FAQStack10.IsVisible = false;
            this.FAQStack11.IsVisible = false;
            this.FAQStack12.IsVisible = false;
            this.FAQStack13.IsVisible = false;
            this.FAQStack14.IsVisible = false;
            this.FAQStack15.IsVisible = false;
            this.FAQStack16.IsVisible = false;
            this.FAQStack17.IsVisible = false;
            this.FAQStack18.IsVisible = false;
            this.FAQStack19.IsVisible = false;
            this.FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Toggle for entry 10, the last handler shown. It follows the same check, set and
        /// hide-the-rest pattern as entries 5 to 9.
        /// </summary>
        private void FAQ_StackTap10_Tapped(object sender, EventArgs e)
        {
            // Collapse path for panel 10: its icon returns to plus and the panel hides, after
            // which the trailing block hides the others too.
            if (FAQStack10.IsVisible == true) { Expnd_FAQImg10.Source = AppResource.AppResources.ImgPlus; FAQStack10.IsVisible = false; }
            else
            {
                // Shows panel 10 with the minus icon and resets icon 9 and the other icons to
                // plus. Icon 10 is not among them, so the minus set on this line stays in place.
                Expnd_FAQImg10.Source = AppResource.AppResources.ImgMinus; FAQStack10.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg6.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg7.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg8.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg9.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg11.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg12.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg13.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg14.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg15.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg16.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg17.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg18.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg19.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg20.Source = AppResource.AppResources.ImgPlus;
            }

            // Last step for entry 10: with FAQStack10 excluded, every other listed panel is
            // hidden, so after this handler returns at most panel 10 is visible.
            this.FAQStack1.IsVisible = false;
            this.FAQStack2.IsVisible = false;
            this.FAQStack3.IsVisible = false;
            this.FAQStack4.IsVisible = false;
            this.FAQStack5.IsVisible = false;
            this.FAQStack6.IsVisible = false;
            this.FAQStack7.IsVisible = false;
            this.FAQStack8.IsVisible = false;
            this.FAQStack9.IsVisible = false;
            this.FAQStack.IsVisible = false;
            this.FAQStack11.IsVisible = false;
            this.FAQStack12.IsVisible = false;
            this.FAQStack13.IsVisible = false;
            this.FAQStack14.IsVisible = false;
            this.FAQStack15.IsVisible = false;
            this.FAQStack16.IsVisible = false;
            this.FAQStack17.IsVisible = false;
            this.FAQStack18.IsVisible = false;
            this.FAQStack19.IsVisible = false;
            this.FAQStack20.IsVisible = false;
        }
    }
}
