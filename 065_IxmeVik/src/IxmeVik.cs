using System.Windows.Forms;

namespace IxmeVik {
}
