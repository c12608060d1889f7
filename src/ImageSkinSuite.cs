/*
 * Skin pack for ImageControl. When applied, it points the image's sprite source at an asset from
 * the default pack, chosen by ImageSkinDefine.AssetName. Only controls in static mode are skinned;
 * gif and sequence images are left unchanged.
 */
using Autofac;
using UICommon._3dpControl;
using UnityEngine;
using OwnBuilt.UI;
using NAssetsDatabase;
using UICommon.Serialize;

namespace ImageControl
{
    /// <summary>
    /// 图片皮肤包
    /// </summary>
    [Register(typeof(SkinSuiteBase), typeof(ImageControl))]
    public class ImageSkinSuite : SkinSuiteBase
    {
        /// <summary>
        /// 缺省配置Id
        /// </summary>
        public override string DefaultIdentifier { get; set; } = "6b87b9f1-16ff-4080-8ca6-fd2246563e5c";
        public ImageSkinDefine ImageSkinDefine { get; set; } = new ImageSkinDefine();

        /// <summary>
        /// 应用配置
        /// </summary>
        /// <param name="target">皮肤应用目标</param>
        protected override void OnApply(GameObject target)
        {
            var imgTar = target.GetComponent<ImageControl>();
            // In the other modes CheckType has set ImageSource to null, so there is no sprite
            // source to replace.
            if (imgTar.ImageType == ImageType.Static)
            {
                RegisterAsSkin(imgTar, nameof(ImageControl.ImageSource), new AssetSprite() { PackIdentifier = DefaultIdentifier, Asset = ImageSkinDefine.AssetName, Category = Category.Image });
            }
        }
    }
}
