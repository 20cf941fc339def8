using System;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Data of ColoredSlider.ValueChanged: the value the user chose.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        private readonly int newValue;

        public ValueChangedEventArgs(int value)
        {
            newValue = value;
        }

        public int value
        {
            get { return newValue; }
        }
    }
}
