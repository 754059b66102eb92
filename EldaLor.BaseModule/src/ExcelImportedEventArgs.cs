/*
 * File import event arguments that also carry an ExcelImportedDataTable, null until assigned.
 */
namespace EldaLor.BaseModule
{
    public class ExcelImportedEventArgs : FileImportedEventArgs
    {
        public ExcelImportedDataTable xlstable = null;

        public ExcelImportedEventArgs() : base()
        {
        }
    }
}
