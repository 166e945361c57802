/*
 * Render leaves the document unchanged and ignores its data entirely.
 */
namespace PrintDocument.DocumentRenderer
{
	public class VipRegistrationRenderer : IDocumentRenderer
	{
		public void Render(System.Windows.Documents.FlowDocument doc, object data)
        { 
            
        }
	}
}
