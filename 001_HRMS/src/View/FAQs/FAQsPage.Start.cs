namespace HRMS.View.FAQs
{
    public partial class FAQsPage
    {
        // The page had no constructor: the menu creates it with Activator.CreateInstance.
        public FAQsPage()
        {
            InitializeComponent();
            AnswerStack();
            CollapseStack();
        }
    }
}
