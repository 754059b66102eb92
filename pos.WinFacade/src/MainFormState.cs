/*
 * Holds the shared style-picture window and the flag for showing it; clearing the flag hides the
 * window without disposing it.
 */
namespace pos.WinFacade
{
    /// <summary>
    /// 前台状态：款式图片窗口是否显示
    /// </summary>
    public static class MainFormState
    {
        private static bool isShowPicBox;
        private static SkuPicForm skuPicForm;

        /// <summary>
        /// 款式图片窗口
        /// </summary>
        public static SkuPicForm MySkuPicForm
        {
            get
            {
                // Recreated when it was never made or has been disposed, so callers always get a
                // usable form.
                if (null == skuPicForm || skuPicForm.IsDisposed)
                {
                    skuPicForm = new SkuPicForm();
                }
                return skuPicForm;
            }
        }

        /// <summary>
        /// 显示款式图片：关闭时隐藏图片窗口
        /// </summary>
        public static bool IsShowPicBox
        {
            get { return isShowPicBox; }
            set
            {
                isShowPicBox = value;
                // Setting true only stores the flag; the window is neither created nor shown here.
                if (!value && null != skuPicForm && !skuPicForm.IsDisposed)
                {
                    skuPicForm.Hide();
                }
            }
        }
    }
}
