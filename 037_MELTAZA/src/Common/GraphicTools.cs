/*
 * Estimates the pixel width a check box, combo box, label or radio button needs for its text. Each
 * method measures the text with a Graphics taken from the control, divides by the character count
 * to get an average character width, multiplies by the count plus a few spare characters, and adds
 * a fixed margin for check boxes and combo boxes.
 */
namespace Common
{
    using System.Drawing;
    using System.Windows.Forms;

    public class GraphicTools
    {
        public GraphicTools()
        {
        }

        public static int GetDynamicCtrlLen4CheckBox(CheckBox ctrl)
        {
            int num = 0;
            if(ctrl != null)
            {
                if(ctrl.Text.Length > 0)
                {
                    // For example, 24 px measured for 3 characters gives 8 px per character times
                    // 5, so 40, and the 30 below makes 70. Empty text gives 30 and null gives 0.
                    num = (int)(ctrl.CreateGraphics().MeasureString(ctrl.Text, ctrl.Font).Width / ((float)ctrl.Text.Length) * (ctrl.Text.Length + 2));
                }
                num += 30;
            }
            return num;
        }

        public static int GetDynamicCtrlLen4ComboBox(ComboBox ctrl)
        {
            int num = 0;
            if(ctrl != null)
            {
                foreach(string str in ctrl.Items)
                {
                    SizeF ef = ctrl.CreateGraphics().MeasureString(str, ctrl.Font);
                    // Each item gets two spare characters plus 16 px, and the widest item wins.
                    int num2 = (int)((ef.Width / ((float)str.Length) * (str.Length + 2)) + 16f);
                    if(num2 > num)
                    {
                        num = num2;
                    }
                }
            }
            return num;
        }

        public static int GetDynamicCtrlLen4Lable(Label ctrl)
        {
            if(ctrl == null || ctrl.Text.Length == 0)
            {
                return 0;
            }
            return (int)(ctrl.CreateGraphics().MeasureString(ctrl.Text, ctrl.Font).Width / ((float)ctrl.Text.Length) * (ctrl.Text.Length + 1));
        }

        public static int GetDynamicCtrlLen4RadioBtn(RadioButton ctrl)
        {
            int num = 0;
            if(ctrl != null && ctrl.Text.Length > 0)
            {
                num = (int)(ctrl.CreateGraphics().MeasureString(ctrl.Text, ctrl.Font).Width / ((float)ctrl.Text.Length) * (ctrl.Text.Length + 3));
            }
            return num;
        }
    }
}
