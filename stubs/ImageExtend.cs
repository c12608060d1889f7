// Stand-in for the editor's own image parts (OwnBuilt.UI, OwnBuilt.Extend): only what src/ calls.
// ImageExtend drives the GameObject's Image; GIF decoding and frame timing are the renderer's and
// are not rebuilt.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OwnBuilt.UI;

namespace OwnBuilt.UI
{
    /// <summary>
    /// 图片类型
    /// </summary>
    public enum ImageType { Static, FrameAnim, Sequence }

    /// <summary>
    /// 帧率类型
    /// </summary>
    public enum FrameAnimFpsType { FPS_24 }

    /// <summary>
    /// 播放模式
    /// </summary>
    public enum FrameAnimPlayType { PlayForever, PlayOnce }

    /// <summary>
    /// 填充方式
    /// </summary>
    public enum FilledType { FillDynamicImage }
}

namespace OwnBuilt.Extend
{
    /// <summary>
    /// 编辑器的图片扩展组件
    /// </summary>
    public class ImageExtend : MonoBehaviour
    {
        Image _image;

        void Awake() => _image = gameObject.AddComponent<Image>();

        public ImageType ImageType { get; set; }
        public FrameAnimFpsType FpsType { get; set; }
        public FrameAnimPlayType AnimPlayType { get; set; }
        public FilledType FillType { get; set; }
        public string GifSourceImagePath { get; set; }
        public List<Sprite> FrameAnimSpritesList { get; set; } = new List<Sprite>();

        public Sprite SourceImage { get => _image.sprite; set => _image.sprite = value; }
        public Color Color { get => _image.color; set => _image.color = value; }
        public float FillAmount { get => _image.fillAmount; set => _image.fillAmount = value; }
        public Image.FillMethod FillMethod { get => _image.fillMethod; set => _image.fillMethod = value; }
        public Image.OriginHorizontal OriginHorizontal { get => (Image.OriginHorizontal)_image.fillOrigin; set => _image.fillOrigin = (int)value; }
        public Image.OriginVertical Originvertical { get => (Image.OriginVertical)_image.fillOrigin; set => _image.fillOrigin = (int)value; }
        public Image.Origin90 Origin90 { get => (Image.Origin90)_image.fillOrigin; set => _image.fillOrigin = (int)value; }
        public Image.Origin180 Origin180 { get => (Image.Origin180)_image.fillOrigin; set => _image.fillOrigin = (int)value; }
        public Image.Origin360 Origin360 { get => (Image.Origin360)_image.fillOrigin; set => _image.fillOrigin = (int)value; }

        /// <summary>
        /// 清除gif资源
        /// </summary>
        public void ClearGif() => GifSourceImagePath = "";

        /// <summary>
        /// 重新播放一次序列帧：显示第一帧
        /// </summary>
        public void ReplayAnimOnece()
        {
            if (FrameAnimSpritesList.Count > 0)
                _image.sprite = FrameAnimSpritesList[0];
        }
    }
}
