/*
 * Forwards the grid's resource lookup to Model's ResourceManager, so both assemblies read one
 * shared set of strings.
 */
using System.Resources;

namespace DestineManagement.Properties
{
    /// <summary>
    /// 表格控件的中文界面文字（与 Model.Properties.GridViewResources 同一份）
    /// </summary>
    public static class GridViewResources
    {
        public static ResourceManager ResourceManager
        {
            get { return Model.Properties.GridViewResources.ResourceManager; }
        }
    }
}
