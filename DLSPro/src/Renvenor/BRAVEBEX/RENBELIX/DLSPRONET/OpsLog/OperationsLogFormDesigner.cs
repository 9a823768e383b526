using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Renvenor.BRAVEBEX.Common.GUI;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog
{
    /// <summary>
    /// The recent activity: the ops log entries, newest first, with their time, operator and message.
    /// </summary>
    public class OperationsLogFormDesigner : RefreshedListControl
    {
        public OperationsLogFormDesigner() : base(Phrase.TimeWord, Phrase.OperatorWord, Phrase.MessageWord)
        {
        }

        protected override IEnumerable<string[]> ReadRows()
        {
            return OpsLog.GetEntries().Rows.Cast<DataRow>().Select(e => new[] { ((DateTime)e["Time"]).ToString("g"), e["UserName"] as string, (string)e["Message"] });
        }
    }
}
