/*
 * Loads a document template from a component resource, binds it to a print model, optionally fills
 * it through a renderer, and shows it in a preview window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PrintDocument.DocumentRenderer;

namespace PrintDocument
{
    /// <summary>
    /// 单据打印预览
    /// </summary>
    public class PrintPreviewWindow : Window
    {
        public PrintPreviewWindow(string printDocStr, object data, IDocumentRenderer renderer)
        {
            Title = "打印预览";
            Width = 600;
            Height = 800;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The document is built inside the constructor, so a bad resource path or template
            // throws while the window is being created.
            Content = new FlowDocumentReader { Document = LoadDocumentAndRender(printDocStr, data, renderer) };
        }

        /// <summary>
        /// 载入单据模板（组件内 XAML 资源），以打印模型为数据上下文并渲染
        /// </summary>
        public static FlowDocument LoadDocumentAndRender(string printDocStr, object data, IDocumentRenderer renderer)
        {
            // The resource's root element must be a FlowDocument, or the cast throws. A relative
            // URI resolves against the application's components.
            FlowDocument doc = (FlowDocument)Application.LoadComponent(new Uri(printDocStr, UriKind.RelativeOrAbsolute));
            // DataContext is set before Render, so bindings resolve from the model and the
            // renderer can still change what they produce.
            doc.DataContext = data;
            // The renderer is optional; when it is null, the template's bindings alone fill the
            // document.
            if (renderer != null)
            {
                renderer.Render(doc, data);
            }
            return doc;
        }
    }
}
