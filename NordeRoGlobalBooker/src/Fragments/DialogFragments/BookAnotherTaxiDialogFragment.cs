using System;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Asks a rider who already has a current booking whether to book another taxi or go back to
    /// the active one; a two-button dialog drawn from its own layout.
    /// </summary>
    public class BookAnotherTaxiDialogFragment : LORRIRIAAlertDialogWithTwoButtons
    {
        public BookAnotherTaxiDialogFragment(string title, string message, string buttonOneText, string buttonTwoText, Action buttonOneAction, Action buttonTwoAction)
            : base(title, message, buttonOneText, buttonTwoText, buttonOneAction, buttonTwoAction, Resource.Layout.BookAnotherTaxiDialogFragment)
        {
        }
    }
}
