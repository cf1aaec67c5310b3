/*
 * WPF value converters for bindings. One maps a value to a radio button's checked state, one
 * inverts a bool, and two rescale numbers for bridged display; each ConvertBack undoes its
 * Convert.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace 上位机控制程序1
{
    /// <summary>
    /// 单选：值等于参数时选中，选中时把参数写回
    /// </summary>
    class fromat_radio : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Compared as text, so value 2 and parameter "2" give true.
            return value != null && value.ToString() == parameter.ToString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 取消选中不改变数据源
            if (value is bool && (bool)value)
                return System.Convert.ChangeType(parameter, targetType);
            return Binding.DoNothing;
        }
    }
    /// <summary>
    /// bool 取反
    /// </summary>
    class contrary_bool : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a bool; the same negation serves both directions.
            return !(bool)value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
    /// <summary>
    /// 桥接显示：数值放大两倍
    /// </summary>
    class convert_Expand2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // E.g. a stored 3 shows as 6, and ConvertBack turns 6 back into 3 in the source's
            // type.
            return System.Convert.ToDouble(value) * 2;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ChangeType(System.Convert.ToDouble(value) / 2, targetType);
        }
    }
    /// <summary>
    /// 桥接增益：显示值加 6dB
    /// </summary>
    class convert_numAdd6 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // E.g. a stored -6 shows as 0; ConvertBack subtracts 6 again.
            return System.Convert.ToDouble(value) + 6;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ChangeType(System.Convert.ToDouble(value) - 6, targetType);
        }
    }
}
