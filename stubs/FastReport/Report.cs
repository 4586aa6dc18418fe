// Stands in for FastReport's Report, a report renderer that no registry serves here. It renders
// nothing: it keeps the parameter values a caller fills (ReportBL.FillReport) so that they can be
// read back.
using System.Collections.Generic;

namespace FastReport
{
    public class Report
    {
        private readonly Dictionary<string, object> parameterValues = new Dictionary<string, object>();

        public void SetParameterValue(string name, object value)
        {
            parameterValues[name] = value;
        }

        public object GetParameterValue(string name)
        {
            return parameterValues.TryGetValue(name, out object value) ? value : null;
        }
    }
}
