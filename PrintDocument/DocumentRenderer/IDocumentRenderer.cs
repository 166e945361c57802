/*
 * Lets a caller fill a loaded document template in code, on top of its data bindings.
 */
using System.Windows.Documents;

namespace PrintDocument.DocumentRenderer
{
    /// <summary>
    /// 把打印模型的数据填入单据模板
    /// </summary>
    public interface IDocumentRenderer
    {
        void Render(FlowDocument doc, object data);
    }
}
