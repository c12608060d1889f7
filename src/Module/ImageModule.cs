/*
 * Module registered as "Image" and marked not on demand; its initialization only writes a log
 * line.
 */
using Tomato.Modularity;
using UnityEngine;

namespace ImageControl.Module
{
    /// <summary>
    /// 图片组件模块
    /// </summary>
    [Module(ModuleName = "Image", OnDemand = false)]
    class ImageModule : IModule
    {
        /// <inheritdoc />
        public void Initialize(object parameter)
        {
            Debug.Log("Module <Image> Initialize");
        }
    }
}
