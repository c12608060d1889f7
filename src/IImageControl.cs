using Common;
using Common._3dpControl;
using OwnBuilt.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ImageControl
{
    /// <summary>
    /// 图片控件接口
    /// </summary>
    public interface IImageControl : IControl
    {
        /// <summary>
        /// 图片类型
        /// </summary>
        ImageType ImageType { get; set; }
        /// <summary>
        /// 图片帧率类型
        /// </summary>
        FrameAnimFpsType Fps { get; set; }
        /// <summary>
        /// 图片播放模式
        /// </summary>
        FrameAnimPlayType PlayMode { get; set; }
        /// <summary>
        /// 静态图片
        /// </summary>
        Sprite StaticImg { get; set; }
        /// <summary>
        /// Gif图片
        /// </summary>
        string GifPath { get; set; }
        /// <summary>
        /// 序列帧动画
        /// </summary>
        List<Sprite> SquenceList { get; set; }
        /// <summary>
        /// 填充方式
        /// </summary>
        FilledType FillType { get; set; }
        /// <summary>
        /// 获取Image组件
        /// </summary>
        /// <returns></returns>
        Image GetImage();
        /// <summary>
        /// 获取或者设置颜色
        /// </summary>
        Color Color { get; set; }
    }
}
