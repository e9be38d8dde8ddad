/*
 * Translates the shared InputType enum into Android InputTypes flags for an edit field. Phone,
 * Number and Default map to their input classes, Email maps to the email-address variation, and
 * unknown values map to plain text.
 */
using Android.Text;
using EvbeNex.Core.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class InputTypeToKeyboardTypeValueConverter : MvxValueConverter<InputType, InputTypes>
    {
        protected override InputTypes Convert(InputType value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case InputType.Default:
                    return InputTypes.ClassText;
                case InputType.Phone:
                    return InputTypes.ClassPhone;
                case InputType.Email:
                    return InputTypes.TextVariationEmailAddress;
                case InputType.Password:
                    // Password combines the text class with the password variation flag so that
                    // typed characters are masked.
                    return InputTypes.ClassText | InputTypes.TextVariationPassword;
                case InputType.Number:
                    return InputTypes.ClassNumber;
                default:
                    return InputTypes.ClassText;
            }
        }
    }
}
