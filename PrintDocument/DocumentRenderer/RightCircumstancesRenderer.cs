/*
 * Fills a service-guide section. Render casts data to RightCircumstancesPrintModel and finds the
 * Section named "seviceGuides". It then appends one paragraph per ServiceGuides string, in list
 * order, after any blocks the section already holds.
 */
using System.Windows;
using System.Windows.Documents;

namespace PrintDocument.DocumentRenderer
{
    public class RightCircumstancesRenderer : IDocumentRenderer
    {
        public void Render(System.Windows.Documents.FlowDocument doc, object data)
        {
            PrintModel.RightCircumstancesPrintModel right = data as PrintModel.RightCircumstancesPrintModel;
            Common.LocalConfigProperties.GetLocalSettingCustomizedListType();
            Section seviceGuides = doc.FindName("seviceGuides") as Section;
            Paragraph paragraphHead = null;
            foreach (string item in right.ServiceGuides)
            {
                // Each string becomes its own paragraph containing a single run.
                paragraphHead = new Paragraph(new Run(item));
                seviceGuides.Blocks.Add(paragraphHead);
            }
        }

    }
}
