/*
 * Inspector component that keeps a reference to the ImageControl it is bound to. Bind rejects
 * null, so once bound it holds a control.
 */
using Common;
using Common._3dpControl;
using UICommon._3dpControl;
using UnityEngine;

namespace ImageControl
{
    /// <summary>
    /// 图片控件检视组件
    /// </summary>
    class ImageInspector : MonoBehaviour
    {
        /// <summary>
        /// 图片代理
        /// </summary>
        ImageControl _imageProxy;

        /// <summary>
        /// 图片绑定代理
        /// </summary>
        /// <param name="imageProxy">图片代理</param>
        public void Bind(ImageControl imageProxy)
        {
            if (imageProxy == null)
                throw new System.ArgumentNullException(nameof(imageProxy));

            _imageProxy = imageProxy;
        }
    }

}
