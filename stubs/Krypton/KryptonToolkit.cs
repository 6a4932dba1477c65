// Stand-in for the outside Krypton toolkit, which this machine cannot have: only the members this
// program calls, on plain Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonForm : Form
    {
    }

    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }
    }
}
