/*
 * Drives an accordion-style FAQ page on a Xamarin.Forms ContentPage with twenty-one entries. The
 * entries run from one with no number (FAQStack, FAQlbl, Expnd_FAQImg) up to 20, and each has an
 * answer panel and a plus/minus icon. AnswerStack fills the labels from the AppResources strings
 * of the same names. CollapseStack hides every panel and sets every icon to plus. Each tap handler
 * toggles its own panel and then hides all the others, so after any of these handlers runs at most
 * one panel is open; the panels' IsVisible flags are the only state the handlers read.
 */
using Xamarin.Forms;

namespace HRMS.View.FAQs
{
    public partial class FAQsPage : ContentPage
    {
        /// <summary>
        /// Copies each answer text from AppResources into its label, matched one-to-one by name:
        /// FAQlbl gets AppResources.FAQlbl, FAQlbl1 gets AppResources.FAQlbl1, and so on through
        /// FAQlbl20. Each value is read when this method runs.
        /// </summary>
        private void AnswerStack()
        {

            // The entry with no number comes first. A new FAQ entry needs a label, a resource
            // property of the same name and a line here, besides its panel, icon and tap handler.
            FAQlbl.Text = AppResource.AppResources.FAQlbl;

            FAQlbl1.Text = AppResource.AppResources.FAQlbl1;

            FAQlbl2.Text = AppResource.AppResources.FAQlbl2;

            FAQlbl3.Text = AppResource.AppResources.FAQlbl3;

            FAQlbl4.Text = AppResource.AppResources.FAQlbl4;

            FAQlbl5.Text = AppResource.AppResources.FAQlbl5;

            FAQlbl6.Text = AppResource.AppResources.FAQlbl6;

            FAQlbl7.Text = AppResource.AppResources.FAQlbl7;

            FAQlbl8.Text = AppResource.AppResources.FAQlbl8;

            FAQlbl9.Text = AppResource.AppResources.FAQlbl9;

            FAQlbl10.Text = AppResource.AppResources.FAQlbl10;

            FAQlbl11.Text = AppResource.AppResources.FAQlbl11;

            FAQlbl12.Text = AppResource.AppResources.FAQlbl12;

            FAQlbl13.Text = AppResource.AppResources.FAQlbl13;

            FAQlbl14.Text = AppResource.AppResources.FAQlbl14;

            FAQlbl15.Text = AppResource.AppResources.FAQlbl15;

            FAQlbl16.Text = AppResource.AppResources.FAQlbl16;

            FAQlbl17.Text = AppResource.AppResources.FAQlbl17;

            FAQlbl18.Text = AppResource.AppResources.FAQlbl18;

            FAQlbl19.Text = AppResource.AppResources.FAQlbl19;

            // Last assignment; the index range used here (none, then 1 to 20) must match the
            // panels and icons in CollapseStack and in the tap handlers.
            FAQlbl20.Text = AppResource.AppResources.FAQlbl20;

        }
        /// <summary>
        /// Puts the page into its fully collapsed state, with all twenty-one panels hidden and all
        /// twenty-one icons showing plus. After this, the first tap on any entry takes that
        /// handler's opening branch, because its IsVisible test then reads false.
        /// </summary>
        private void CollapseStack()
        {
            // Hiding the panels is what decides the handlers' next action, since they test
            // IsVisible; the icon assignments further down only keep the pictures in step with
            // that state.
            FAQStack.IsVisible = false;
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
            FAQStack20.IsVisible = false;
            // Plus marks a closed entry and minus an open one, the same pairing the tap handlers
            // use.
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
        /// <summary>
        /// Toggles the entry with no number. Example: with FAQStack3 open, a tap here finds
        /// FAQStack hidden, shows it with the minus icon and sets every other icon, Expnd_FAQImg3
        /// included, to plus; the trailing block then hides FAQStack3, so only this entry is left
        /// open. A second tap finds FAQStack visible, hides it and sets its icon back to plus, and
        /// the trailing block hides panels that are already hidden.
        /// </summary>
        void FAQ_StackTap_Tapped(System.Object sender, System.EventArgs e)
        {
            // The branch is chosen from the panel's visibility, not from its icon, so the icon has
            // to be set in every branch or it would show the opposite of the panel's state.
            if (FAQStack.IsVisible == true)
            {
                // Closing changes only this entry's own icon; the other icons are left untouched,
                // which matches the page only while every other entry is already closed and
                // showing plus.
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                FAQStack.IsVisible = false;
            }
            else
            {
                // Opening sets this icon to minus and forces every other icon to plus, because the
                // trailing block is about to hide whichever other panel was open.
                Expnd_FAQImg.Source = AppResource.AppResources.ImgMinus;
                FAQStack.IsVisible = true;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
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
            // Runs after either branch and lists every panel except FAQStack; leaving this entry
            // out is what keeps a panel just opened from being hidden again in the same tap.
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
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// The same toggle for entry 1, with its own panel and icon swapped into the pattern.
        /// Example: FAQStack1 closed and FAQStack open; the tap shows FAQStack1 with minus, sets
        /// Expnd_FAQImg and the other icons to plus, and the trailing block hides FAQStack.
        /// </summary>
        void FAQ_StackTap1_Tapped(System.Object sender, System.EventArgs e)
        {
            // Tested before anything else changes, so the result reflects the state left by the
            // previous tap.
            if (FAQStack1.IsVisible == true)
            {
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                FAQStack1.IsVisible = false;
            }
            else
            {
                // The reset list below skips only Expnd_FAQImg1; including it would overwrite the
                // minus icon just set.
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgMinus;
                FAQStack1.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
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
            // Hides the other twenty panels, FAQStack included and FAQStack1 left out.
            FAQStack.IsVisible = false;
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
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Entry 2's toggle. Each line in its lists sets one separate control, so the order of the
        /// lines does not change the result.
        /// </summary>
        void FAQ_StackTap2_Tapped(System.Object sender, System.EventArgs e)
        {
            // A visible FAQStack2 means this tap closes it; a hidden one means this tap opens it.
            if (FAQStack2.IsVisible == true)
            {
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                FAQStack2.IsVisible = false;
            }
            else
            {
                // Minus and visible are set together here; the other icons follow so that none
                // still shows minus for a panel hidden below.
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgMinus;
                FAQStack2.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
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
            // FAQStack1 and FAQStack are listed first here; any order works as long as FAQStack2
            // stays out of the list.
            FAQStack1.IsVisible = false;
            FAQStack.IsVisible = false;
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
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Entry 3's toggle. Two taps in a row leave every panel closed: the first opens FAQStack3
        /// and closes the rest, and the second finds it visible and hides it.
        /// </summary>
        void FAQ_StackTap3_Tapped(System.Object sender, System.EventArgs e)
        {
            // Only FAQStack3's own visibility decides the branch; the states of the other panels
            // do not affect it.
            if (FAQStack3.IsVisible == true)
            {
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                FAQStack3.IsVisible = false;
            }
            else
            {
                // Opening entry 3 sets its minus icon and resets all twenty other icons,
                // FAQStack's included, to plus.
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgMinus;
                FAQStack3.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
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
            // Hides every panel but FAQStack3, whichever branch ran, so an entry opened elsewhere
            // before this tap ends up closed.
            FAQStack1.IsVisible = false;
            FAQStack2.IsVisible = false;
            FAQStack.IsVisible = false;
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
            FAQStack20.IsVisible = false;
        }

        /// <summary>
        /// Entry 4's toggle. Each handler writes its own index into several places: the visibility
        /// test, both branches, and the entry left out of the icon list and of the panel list. A
        /// copy made for another entry has to change all of them together, or it will toggle one
        /// panel and hide another.
        /// </summary>
        void FAQ_StackTap4_Tapped(System.Object sender, System.EventArgs e)
        {
            // Same test as the other handlers, applied to FAQStack4.
            if (FAQStack4.IsVisible == true)
            {
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgPlus;
                FAQStack4.IsVisible = false;
            }
            else
            {
                // FAQStack4 becomes the open entry; every other icon below is set to plus, with
                // Expnd_FAQImg4 skipped so its minus stays.
                Expnd_FAQImg4.Source = AppResource.AppResources.ImgMinus;
                FAQStack4.IsVisible = true;
                Expnd_FAQImg.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg1.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg2.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg3.Source = AppResource.AppResources.ImgPlus;
                Expnd_FAQImg5.Source = AppResource.AppResources.ImgPlus;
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
            // FAQStack4 is the one panel missing from this list, so it keeps the visibility chosen
            // above, while the other twenty are hidden.
            FAQStack1.IsVisible = false;
            FAQStack2.IsVisible = false;
            FAQStack3.IsVisible = false;
            FAQStack.IsVisible = false;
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
            FAQStack20.IsVisible = false;
        }
    }
}
