/*
 * Keeps process-wide transfer state in static members: a flag-driven factory for the transfer
 * logic object, plus upload and download counters. Callers get an object from GetSingleObj and
 * finish with AfterTrans.
 */
namespace pelvoria.WinPosTrans
{
    public class TransSingle
    {
        private TransSingle()
        {
        }

        private static TransLogicBase _mytl = null;
        private static bool _isrunning=false;
        private static bool _iscreated = false;
        //待上传总数
        private static int _uptotal = 0;
        //上传成功数
        private static int _upsuccess = 0;
        //待下载总数
        private static int _downtotal = 0;
        //下载成功数
        private static int _downsuccess = 0;
        /// <summary>
        /// While not running, it returns a new TransLogic and sets running. While running, it
        /// returns a TransLogicBase, whose methods only zero counters, and clears both flags.
        /// Example: call one yields TransLogic, a second call without AfterTrans yields
        /// TransLogicBase, and a third yields a new TransLogic.
        /// </summary>
        public static TransLogicBase GetSingleObj()
        {
            if (!_isrunning)
            {
                if (!_iscreated)
                {
                    _mytl = new TransLogic();
                    _iscreated = true;
                }
                _isrunning = true;
                return _mytl;
            }
            else
            {
                _mytl = new TransLogicBase();
                _isrunning = false;
                _iscreated = false;
                return _mytl;
            }
        }
        /// <summary>
        /// Clears both flags so the next GetSingleObj returns a new TransLogic.
        /// </summary>
        public static void AfterTrans()
        {
            _isrunning = false;
            _iscreated = false;
        }

        public static int UpLoadTotal
        {
            get { return _uptotal; }
            set { _uptotal = value; }
        }
        public static int UpLoadSuccess
        {
            get { return _upsuccess; }
            set { _upsuccess = value; }
        }
        public static int DownTotal
        {
            get { return _downtotal; }
            set { _downtotal = value; }
        }
        public static int DownSuccess
        {
            get { return _downsuccess; }
            set { _downsuccess = value; }
        }
    }
}
