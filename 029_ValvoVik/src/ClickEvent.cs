namespace ValvoVik
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Fired when the button is clicked
    /// </summary>
    public delegate void ButtonClicked(object sender, EventArgs e);

    /// <summary>
    /// Button changes state
    /// </summary>
    public delegate void StateChanged(bool bState);
}
