/*
 * Produces image controls under the name "ImageControl". Create takes an instance from the shared
 * control pool and initializes it. Mount adds and initializes the component on an existing
 * GameObject.
 */
using System;
using Autofac;
using Common;
using Common._3dpControl;
using UICommon._3dpControl;
using UnityEngine;

namespace ImageControl
{
    /// <summary>
    /// 图片控件工厂
    /// </summary>
    [Register(typeof(IControlFactory), "ImageControl")]
    class ImageFactory : IControlFactory
    {
        /// <summary>
        /// 控件实例池
        /// </summary>
        IControlInstancePool _instancePool;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageFactory()
        {
            // The pool is resolved once, when the factory is constructed, so the container must
            // already be built by then.
            _instancePool = DependencyInjection.Container.Resolve<IControlInstancePool>();
        }

        /// <summary>
        /// 创建图片控件
        /// </summary>
        /// <returns>图片控件</returns>
        public IControl Create()
        {
            ImageControl imageProxy = _instancePool.Get<ImageControl>();
            imageProxy.Initialize();
            return imageProxy;
        }

        /// <summary>
        /// 挂载控件组件
        /// </summary>
        /// <param name="controlTemplate">挂载目标</param>
        /// <returns>控件</returns>
        public IControl Mount(GameObject controlTemplate)
        {
            if (controlTemplate == null)
            {
                // A null template is rejected before any component is added.
                throw new ArgumentNullException("controlTemplate");
            }

            return controlTemplate.AddComponentAndInitialize<ImageControl>();
        }
    }

}
