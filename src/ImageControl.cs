/*
 * Implements the image control on top of an ImageExtend component that holds the image state; most
 * properties read and write straight through to it. Setting ImageType runs CheckType, which
 * creates the asset object for the chosen mode, unloads and drops the other two, and clears the
 * other modes' display data. It then re-registers apply callbacks so asset changes flow back into
 * StaticImg, GifPath or SquenceList. OnAwake fetches ImageExtend before anything else, applies the
 * current type and wires the click handler. OnStart subscribes to runtime mode changes so that a
 * play-once sequence replays on entering play mode, and OnDestroy unsubscribes.
 */
using Autofac;
using Common;
using Common._3dpControl;
using Newtonsoft.Json;
using OwnBuilt.UI;
using System;
using System.Collections.Generic;
using UICommon.Serialize;
using UICommon._3dpControl;
using UIEditor;
using UnityEngine;
using UnityEngine.UI;
using NAssetsDatabase;
using System.ComponentModel;
using UICommon._3dpControl.Attribute;
using OwnBuilt.Extend;
using UICommon.Attribute;

namespace ImageControl
{
    /// <summary>
    ///  图片控件
    /// </summary>
    [DefaultValueClass]
    public class ImageControl : Control, IImageControl
    {
        /// <summary>
        /// 图片类型
        /// </summary>
        public ImageType ImageType
        {
            get => _imageExtend.ImageType;
            set
            {
                // Setting the type it already has returns here, so the current mode's assets stay
                // loaded and CheckType does not run.
                if (_imageExtend.ImageType.Equals(value))
                {
                    return;
                }
                _imageExtend.ImageType = value;
                CheckType(value);
            }
        }

        /// <summary>
        /// 判断类型并切换类型配套内容
        /// </summary>
        private void CheckType(ImageType type)
        {
            // A value outside the three cases changes nothing here, but RegisterEvent still runs.
            switch (type)
            {
                case ImageType.Static:
                    ChangeStaticImageType();
                    break;
                case ImageType.FrameAnim:
                    ChangeGifType();
                    break;
                case ImageType.Sequence:
                    ChangeSequence();
                    break;
            }
            // Runs on every type check, including the one in OnAwake, so the callbacks are bound
            // to this GameObject again each time a mode is applied.
            RegisterEvent();
        }

        /// <summary>
        /// 切换为静态模式
        /// </summary>
        private void ChangeStaticImageType()
        {
            // 1.确定资源实例类型
            if (_imageSource == null)
                _imageSource = new AssetSprite();
            // 2.释放其他资源
            _gifSource?.Unload();
            // Fields are nulled after Unload so the null-conditional calls in RegisterEvent skip
            // them.
            _gifSource = null;
            _sequenceSprites?.Unload();
            _sequenceSprites = null;
            // 3.清空
            GifPath = "";
            // Clears the list in place rather than replacing it, so the ImageExtend list must not
            // be null here.
            SquenceList.Clear();
        }


        /// <summary>
        /// 切换为动图模式
        /// </summary>
        private void ChangeGifType()
        {
            // 1.切换资源实例
            if (_gifSource == null)
                _gifSource = new AssetGif();
            // 2.释放其他资源
            _imageSource?.Unload();
            _imageSource = null;
            _sequenceSprites?.Unload();
            _sequenceSprites = null;
            // 3.清空
            StaticImg = null;
            SquenceList.Clear();
        }

        /// <summary>
        /// 切换为图片组模式
        /// </summary>
        private void ChangeSequence()
        {
            // 1.切换为图片组资源实例
            if (SquenceSprites == null)
                _sequenceSprites = new AssetGroupSprite();
            // 2.释放其他资源
            _gifSource?.Unload();
            _imageSource?.Unload();
            _gifSource = null;
            _imageSource = null;
            // 3.清空
            StaticImg = null;
            // Sequence mode leaves SquenceList alone, because that list is what this mode
            // displays.
            GifPath = "";
        }

        /// <summary>
        /// 按类型重新订阅依赖变化
        /// </summary>
        private void RegisterEvent()
        {
            //  静态资源回调
            ImageSource?.SetApplyCallback(gameObject, () => StaticImg = ImageSource.IsValid ? ImageSource.Sprite : null);
            // 动态资源注册回调
            GifSource?.SetApplyCallback(gameObject, () => GifPath = GifSource.LocalPath, () => { });
            // 图片组资源注册回调
            SquenceSprites?.SetApplyCallback(gameObject, () => 
            {
                // Each time the group asset applies, its current Sprites list is pushed into
                // SquenceList.
                SquenceList = SquenceSprites.Sprites;
            }, () => { });
        }

        /// <summary>
        /// 图片帧率类型
        /// </summary>
        [UIDefaultValue(FrameAnimFpsType.FPS_24)]
        public FrameAnimFpsType Fps
        {
            get => _imageExtend.FpsType;
            set => _imageExtend.FpsType = value;
        }
        /// <summary>
        /// 图片FillAmount值
        /// </summary>
        [UIDefaultValue(1)]
        public float FillAmount
        {
            get => _imageExtend.FillAmount;
            set => _imageExtend.FillAmount = value;
        }
        /// <summary>
        /// 图片播放模式
        /// </summary>
        [UIDefaultValue(FrameAnimPlayType.PlayForever)]
        public FrameAnimPlayType PlayMode
        {
            get => _imageExtend.AnimPlayType;
            set => _imageExtend.AnimPlayType = value;
        }
        /// <summary>
        /// 静态图片
        /// </summary>
        [JsonIgnore]
        public Sprite StaticImg
        {
            get => _imageExtend.SourceImage;
            set => _imageExtend.SourceImage = value;
        }
        /// <summary>
        /// Gif图片
        /// </summary>
        [UIDefaultValue("")]
        public string GifPath
        {
            get => _imageExtend.GifSourceImagePath;
            set => _imageExtend.GifSourceImagePath = value;
        }

        /// <summary>
        /// 序列帧动画
        /// </summary>
        [JsonIgnore]
        public List<Sprite> SquenceList
        {
            get => _imageExtend.FrameAnimSpritesList;
            set => _imageExtend.FrameAnimSpritesList = value;
        }

        /// <summary>
        /// 扩充类
        /// </summary>
        private ImageExtend _imageExtend;

        /// <summary>
        ///   图片单击事件
        /// </summary>
        [JsonIgnore]
        public ImageClickedEvent OnClick { get; } = new ImageClickedEvent();

        /// <summary>
        /// 填充方式
        /// </summary>
        [UIDefaultValue(FilledType.FillDynamicImage)]
        public FilledType FillType
        {
            get => _imageExtend.FillType;
            set => _imageExtend.FillType = value;
        }

        /// <summary>
        /// 获取Image组件
        /// </summary>
        /// <returns></returns>
        public Image GetImage()
        {
            // Looks up the Image on this transform on every call instead of caching it.
            return transform.GetComponent<Image>();
        }

        /// <summary>
        /// 清除gif资源
        /// </summary>
        internal void ClearGif()
        {
            _imageExtend.ClearGif();
        }

        /// <summary>
        /// 清除序列帧帧显资源
        /// </summary>
        internal void ClearDisplayFrame()
        {
            GetImage().sprite = null;
        }

        /// <summary>
        /// 获取或者设置颜色
        /// </summary>
        [UIDefaultValue(typeof(Color), 1f, 1f, 1f, 1f)]
        public Color Color
        {
            get => _imageExtend.Color;
            set
            {
                // Unlike the plain pass-through properties, Color goes through the base
                // SetProperty with the current value as the old one. The assignment to ImageExtend
                // happens inside the callback.
                SetProperty(Color, value, color => { _imageExtend.Color = color; });
            }
        }

        /// <summary>
        /// 获取或者设置填充方式
        /// </summary>
        [UIDefaultValue(Image.FillMethod.Radial360)]
        public Image.FillMethod FillMethod
        {
            get => _imageExtend.FillMethod;
            set => _imageExtend.FillMethod = value;
        }
        /// <summary>
        /// 横轴填充起始点
        /// </summary>
        public Image.OriginHorizontal OriginHorizontal
        {
            get => _imageExtend.OriginHorizontal;
            set
            {
                // Each origin setter is ignored unless FillMethod matches its axis. For example,
                // with FillMethod Radial360, setting OriginHorizontal leaves the stored value
                // unchanged. FillMethod must therefore be set before its origin.
                if (FillMethod != Image.FillMethod.Horizontal)
                    return;
                _imageExtend.OriginHorizontal = value;
            }
        }
        /// <summary>
        /// 纵轴填充起始点
        /// </summary>
        public Image.OriginVertical OriginVertical
        {
            get => _imageExtend.Originvertical;
            set
            {
                // Same rule as above: the value is only applied when FillMethod is Vertical.
                if (FillMethod != Image.FillMethod.Vertical)
                    return;
                _imageExtend.Originvertical = value;
            }
        }
        /// <summary>
        /// 圆形填充起始点
        /// </summary>
        public Image.Origin90 Origin90
        {
            get => _imageExtend.Origin90;
            set
            {
                // The value is only applied when FillMethod is Radial90.
                if (FillMethod != Image.FillMethod.Radial90)
                    return;
                _imageExtend.Origin90 = value;
            }
        }
        /// <summary>
        /// 圆形填充起始点
        /// </summary>
        public Image.Origin180 Origin180
        {
            get => _imageExtend.Origin180;
            set
            {
                if (FillMethod != Image.FillMethod.Radial180)
                    return;
                _imageExtend.Origin180 = value;
            }
        }
        /// <summary>
        /// 圆形填充起始点
        /// </summary>
        public Image.Origin360 Origin360
        {
            get => _imageExtend.Origin360;
            set
            {
                if (FillMethod != Image.FillMethod.Radial360)
                    return;
                _imageExtend.Origin360 = value;
            }
        }
        /// <summary>
        /// Only the sprite asset exists before the first CheckType. The gif and group assets are
        /// created when their mode is chosen.
        /// </summary>
        NAssetsDatabase.AssetSprite _imageSource = new AssetSprite();
        NAssetsDatabase.AssetGif _gifSource = null;
        NAssetsDatabase.AssetGroupSprite _sequenceSprites = null;
        public NAssetsDatabase.AssetSprite ImageSource => _imageSource;
        public NAssetsDatabase.AssetGif GifSource => _gifSource;
        public NAssetsDatabase.AssetGroupSprite SquenceSprites => _sequenceSprites;

        protected override void OnAwake()
        {
            base.OnAwake();
            // ImageExtend must be fetched before CheckType, since ImageType and all the clearing
            // steps read and write through it.
            _imageExtend = GetComponent<ImageExtend>();
            CheckType(ImageType);
            // The handler receives this control's OnClick instance, so a left click on the image
            // invokes the listeners added to OnClick.
            gameObject.AddComponent<ImageClickHandler>().OnClick = OnClick;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Subscribed in OnStart and removed in OnDestroy, so the handler is attached from
            // start until destruction.
            DependencyInjection.Container.Resolve<IRuntime>().RuntimeContextChangedEvent += OnRuntimeModeChange;
        }

        private void OnRuntimeModeChange(RuntimeMode mode)
        {
            switch (mode)
            {
                case RuntimeMode.Play:
                    // Only a sequence set to play once is restarted on entering play mode. For
                    // example, a looping sequence or a static image takes no action.
                    if (_imageExtend != null && _imageExtend.ImageType == ImageType.Sequence && _imageExtend.AnimPlayType == FrameAnimPlayType.PlayOnce)
                    {
                        StartCoroutine(WaitFrameToPlay());
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DependencyInjection.Container.Resolve<IRuntime>().RuntimeContextChangedEvent -= OnRuntimeModeChange;
        }
        private System.Collections.IEnumerator WaitFrameToPlay()
        {
            // The replay is deferred to the end of the current frame, after that frame's rendering
            // work has run.
            yield return new WaitForEndOfFrame();
            _imageExtend.ReplayAnimOnece();
        }

    }
}
