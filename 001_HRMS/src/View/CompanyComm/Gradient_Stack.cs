/*
 * Subclasses StackLayout with an empty constructor, so it keeps all base layout behavior.
 */
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace HRMS.View.CompanyComm
{
    public class Gradient_Stack : Xamarin.Forms.StackLayout
    {
        public Gradient_Stack()
        {
        }
        
    }

}
