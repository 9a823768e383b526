using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A window that hosts other forms and can bring one of them to the front.
    /// </summary>
    public interface IBaseForm
    {
        void SetActive(Form formToActivate);
    }
}
