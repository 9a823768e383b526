using System.Collections.Generic;
using System.Xml.Linq;

namespace Renvenor.BRAVEBEX.ViewOptions
{
    /// <summary>
    /// A heading that groups options of a panel; it has no value of its own.
    /// </summary>
    public class ViewOptionGroup : ViewOption
    {
        internal ViewOptionGroup(XElement element) : base(element)
        {
            Options = new List<ViewOption>();
        }

        /// <summary>
        /// The options under this heading.
        /// </summary>
        public List<ViewOption> Options { get; private set; }
    }
}
