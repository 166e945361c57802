/*
 * Render accepts any document and data and makes no change to either.
 */
using System.Windows.Documents;

namespace PrintDocument.DocumentRenderer
{
    public class PointsRedeemRenderer : IDocumentRenderer
    {
        public void Render(System.Windows.Documents.FlowDocument doc, object data)
        { 
            
        }
    }
}
