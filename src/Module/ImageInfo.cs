using System;
using System.Reflection;
using UnityEngine;
using Common;
using Autofac;
using UICommon._3dpControl;
using Common._3dpControl;
using Common.MessageCenter;
using NAssetsDatabase;

namespace ImageControl.Module
{
    /// <summary>
    /// 图片控件信息
    /// </summary>
    [Register(typeof(IControlInfo), "ImageInfo")]
    [ControlCatalog(Type = ControlCatalogAttribute.CatalogType.VisualEffect)]
    class ImageInfo : IControlInfo
    {
        /// <summary>
        /// 控件标识
        /// </summary>
        public const string ControlSign = "ImageControl";

        /// <summary>
        /// 控件类型
        /// </summary>
        public string Type => ControlSign;

        /// <summary>
        /// 控件缩略图
        /// </summary>
        public Texture2D ThumbnailTexture => ResourceLoader.GetThumbnail(Type);

        /// <summary>
        /// 控件简介
        /// </summary>
        public string Tooltip => "图片";

        /// <summary>
        /// 控件名称
        /// </summary>
        public string ControlName => "图片";
    }
}
