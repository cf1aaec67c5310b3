/*
 * Shows one checkbox per channel entry in `CHInfos` and builds the boxes in code each time the
 * property is assigned. Each box ticks its `Group_Info` two-way and is enabled only while that
 * entry is both not held by another group and allowed by flow. A click raises the bubbling
 * `CHItemClick` event with the entry as its source, so a parent can recompute those flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.Desiger_Control
{
    /// <summary>
    /// DC_CheckCH.xaml 的交互逻辑
    /// </summary>
    public partial class DC_CheckCH : UserControl
    {
        public DC_CheckCH()
        {
            InitializeComponent();
        }
        public void InitCHInfos()
        {
            // A null list, or one with more than 8 entries, returns before clearing, so the boxes
            // from the previous list stay on screen.
            if (CHInfos == null || CHInfos.Count > 8)
                return;
            SP_CHs.Children.Clear();
            for (int i = 0; i < CHInfos.Count; i++)
            {
                CheckBox ch = new CheckBox();
                // Channel numbers are stored from 0 and shown from 1, so CH 0 displays as "1".
                ch.Content = (CHInfos[i].SGInfo.CH + 1).ToString();
                ch.Style = (Style)FindResource("CKStyle_CHItem");
                ch.FontSize = 13;
                ch.Margin = new Thickness(2, 0, 0, 0);
                ch.DataContext = CHInfos[i];
                // The two-way binding writes ticks back to the shared entry, which the parent
                // reads when it saves.
                Binding binding = new Binding("IsCheck");

                binding.Source = CHInfos[i];
                binding.Mode = BindingMode.TwoWay;
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                ch.SetBinding(CheckBox.IsCheckedProperty, binding);
                // `Click` fires only on user interaction, not when the binding changes `IsCheck`,
                // so changes made in code raise no `CHItemClick`.
                ch.Click += new RoutedEventHandler(CheckBoxClick);

                // 设置 IsEnable 属性
                Binding binding_IsNotGrouped = new Binding("IsNotGrouped");
                binding_IsNotGrouped.Source = CHInfos[i];
                binding_IsNotGrouped.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                binding_IsNotGrouped.Mode = BindingMode.OneWay;

                Binding binding_IsAllowGrouped = new Binding("IsAllowGrouped");
                binding_IsAllowGrouped.Source = CHInfos[i];
                binding_IsAllowGrouped.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                binding_IsAllowGrouped.Mode = BindingMode.OneWay;

                // `IsEnabled` depends on both flags at once, in the order that the converter
                // expects.
                MultiBinding mb = new MultiBinding();
                mb.Mode = BindingMode.OneWay;
                mb.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                mb.Converter = new CHItemEnabledConverter();
                mb.Bindings.Add(binding_IsNotGrouped);
                mb.Bindings.Add(binding_IsAllowGrouped);

                ch.SetBinding(CheckBox.IsEnabledProperty, mb);

                SP_CHs.Children.Add(ch);
            }
        }
        /// <summary>
        /// CH编组逻辑
        /// </summary>
        private class CHItemEnabledConverter : IMultiValueConverter
        {
            /// <summary>
            /// 未被其他组占用且允许编组时可选
            /// </summary>
            /// <param name="values">IsNotGrouped IsAllowGrouped</param>
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                // Any value count other than two leaves the box enabled.
                if (values == null || values.Length !=2) return true;
                var v1 = (bool) values[0];
                var v2 = (bool)values[1];

                // The box is enabled only when both flags are true, for example (true, false)
                // disables it.
                if (v1)
                {
                    if (v2)
                    {
                        return true;
                    }
                }
                return false;

            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// The box's `DataContext` is its `Group_Info`, so handlers receive the entry rather than
        /// the checkbox.
        /// </summary>
        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            var s = sender as CheckBox;
            RaiseCHItemClick(s.DataContext);
        }

        #region 属性
        public static readonly DependencyProperty CHInfosProperty =
            DependencyProperty.Register("CHInfos", typeof(List<Group_Info>), typeof(DC_CheckCH), new UIPropertyMetadata(null, new PropertyChangedCallback(MyPropertyChanged)));

        /// <summary>
        /// Boxes are rebuilt only when a new list is assigned. Adding to or removing from the same
        /// `List` changes nothing on screen.
        /// </summary>
        public List<Group_Info> CHInfos
        {
            get { return (List<Group_Info>)this.GetValue(CHInfosProperty); }
            set { this.SetValue(CHInfosProperty, value); }
        }

        private static void MyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            DC_CheckCH dcuc = obj as DC_CheckCH;
            dcuc.InitCHInfos();
        }
        #endregion
        public event RoutedEventHandler CHItemClick
        {
            add { AddHandler(CHItemClickEvent, value); }
            remove { RemoveHandler(CHItemClickEvent, value); }
        }
        private void RaiseCHItemClick(Object Soure)
        {
            // The entry passed in becomes the event's source, which is what the parent reads as
            // `OriginalSource`.
            RoutedEventArgs Ree = new RoutedEventArgs(DC_CheckCH.CHItemClickEvent, Soure);
            this.RaiseEvent(Ree);
        }
        /// <summary>
        /// The event bubbles, so any ancestor, such as a parent grid row, can handle it.
        /// </summary>
        public static readonly RoutedEvent CHItemClickEvent =
                  EventManager.RegisterRoutedEvent("CHItemClick", RoutingStrategy.Bubble,
                  typeof(RoutedEventHandler), typeof(DC_CheckCH));
    }
}
