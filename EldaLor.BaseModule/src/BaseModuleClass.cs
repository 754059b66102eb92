/*
 * Module class that only calls SingleModuleBase's parameterless constructor.
 */
using EldaLor.ModuleServiceFramework;

namespace EldaLor.BaseModule
{
    public class BaseModuleClass : SingleModuleBase
    {
        public BaseModuleClass()
            : base()
        {
        }
    }
}
