using System.ComponentModel;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A form's translations component. The forms that hold one set their own texts from phrases
    /// when they load, so it keeps nothing itself.
    /// </summary>
    public class TranslationsProvider : Component, ISupportInitialize
    {
        public TranslationsProvider(IContainer container)
        {
            container.Add(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
