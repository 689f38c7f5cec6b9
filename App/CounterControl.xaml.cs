/*
 * Holds an integer shown in a text block, changed by the + and - buttons in steps of 2 and kept
 * within 0 to 40 by default. Every change goes through WriteValue, which clamps the value and
 * raises ValueChanged only when the stored value actually changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public sealed partial class CounterControl : UserControl
    {
        public event EventHandler<int>? ValueChanged;

        private int _value;
        private int _step = 2;
        private int _min = 0;
        private int _max = 40;

        public CounterControl()
        {
            InitializeComponent();
        }

        public int ReadValue() => _value;

        public void WriteValue(int v)
        {
            if (v < ReadMinimum()) v = ReadMinimum();
            if (v > ReadMaximum()) v = ReadMaximum();
            // Example: at 40, pressing + gives 42, which is clamped to 40 and equals the current
            // value, so no event fires.
            if (v == _value) return;

            _value = v;
            valueText.Text = _value.ToString();

            ValueChanged?.Invoke(this, _value);
        }

        public int ReadStep() => _step;
        public void WriteStep(int v) => _step = v;

        public int ReadMinimum() => _min;
        /// <summary>
        /// Changing a bound does not re-clamp the current value; the new bound applies at the next
        /// WriteValue.
        /// </summary>
        public void WriteMinimum(int v) => _min = v;

        public int ReadMaximum() => _max;
        public void WriteMaximum(int v) => _max = v;

        private void Up_Click(object? sender, RoutedEventArgs e)
        {
            WriteValue(ReadValue() + ReadStep());
        }

        private void Down_Click(object? sender, RoutedEventArgs e)
        {
            WriteValue(ReadValue() - ReadStep());
        }
    }
}
