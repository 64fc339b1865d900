/*
 * Root of an analysis, joining Custom items and Other findings.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class ReportAnalysis
    {
        public Custom Custom { get; set; } = new Custom();

        public Other Other { get; set; } = new Other();
    }
}
