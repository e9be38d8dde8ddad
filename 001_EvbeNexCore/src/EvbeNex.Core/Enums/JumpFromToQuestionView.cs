/*
 * Marker for the view that led to the question view; None is zero.
 */
namespace EvbeNex.Core.Enums
{
    public enum JumpFromToQuestionView
    {
        None,
        QuestionUserView,
        AboutView,
        CustomerProRequestView,
        ToolsResultView,
        ProductDetailsView
    }
}
