/*
 * Kinds of popup: pickers for region, date, cattle, food and location, plus notices and prompts.
 * Close is the zero default.
 */
namespace EvbeNex.Core.Enums
{
    public enum PopupType
    {
        Close,
        TermOfUse,
        FilterOption,
        SelectRegion,
        PickQuestion,
        Answered,
        ChooseCattle,
        ChooseAnimalSubType,
        ChoosePhase,
        ChooseFood,
        ChooseLocation,
        PickDate,
        Share,
        YesNo,
        AnswerUser,
        RateApp,
        ProRequestApproved,
        ProRequestRejected
    }
}
