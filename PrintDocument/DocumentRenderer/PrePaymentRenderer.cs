/*
 * Implements IDocumentRenderer with an empty Render, so the document passed in is left exactly as
 * its template defines it.
 */
using PrintDocument.PrintModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Markup;
using Common;

namespace PrintDocument.DocumentRenderer
{
    public class PrePaymentRenderer : IDocumentRenderer
    {
        public void Render(FlowDocument doc, object data)
        {
        }
    }
}
