/*
 * Colors a support status, and the color for New depends on the signed-in user's role.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using MvvmCross;
using EvbeNex.Core.DataModels;
using System;
using System.Globalization;
using MvvmCross.Converters;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Droid.Converters
{
    public class SupportStatusToColorValueConverter : MvxValueConverter<SupportStatus, Color>
    {
        protected override Color Convert(SupportStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            // The data model is resolved from the IoC container on every conversion, so it must be
            // registered and CurrentUser set before binding.
            var userRole = Mvx.IoCProvider.Resolve<IDataModel>().CurrentUser.Role;
            switch (value)
            {
                case SupportStatus.New:
                    // New is Red for SubAdmin users and DarkGray for others; Received is Orange
                    // and any other status is MainBlue.
                    return userRole == UserRole.SubAdmin? ColorHelper.Red : ColorHelper.DarkGray;
                case SupportStatus.Received:
                    return ColorHelper.Orange;
                default:
                    return ColorHelper.MainBlue;
            }
        }
    }
}
