/*
 * Each GetDataAll_ method reads its suffix table entirely: TDefAttrib and TDefAttribDef.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 款式属性
    /// </summary>
    public interface ITDefAttrib
    {
        MyAttribData GetDataAll_TDefAttrib();

        MyAttribData GetDataAll_TDefAttribDef();
    }
}
