// Stand-in for the editor's asset database (NAssetsDatabase): only what src/ calls. Assets are
// files: a pack is a folder under PacksFolder named by its identifier, an asset a file in it, a
// group a folder of image files. Pick stands for the editor's pick of an asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace NAssetsDatabase
{
    /// <summary>
    /// 资源类别
    /// </summary>
    public enum Category { Image }

    /// <summary>
    /// 资源基类
    /// </summary>
    public abstract class AssetBase
    {
        /// <summary>
        /// 设置：资源包所在文件夹
        /// </summary>
        public static string PacksFolder { get; set; }

        public string PackIdentifier { get; set; }
        public string Asset { get; set; }
        public Category Category { get; set; }

        /// <summary>
        /// 应用回调
        /// </summary>
        protected Action Apply { get; set; }

        protected string FilePath => Path.Combine(PacksFolder, PackIdentifier, Asset);

        /// <summary>
        /// 编辑器选中资源：加载并执行应用回调
        /// </summary>
        public void Pick(string packIdentifier, string asset)
        {
            PackIdentifier = packIdentifier;
            Asset = asset;
            Load();
            Apply?.Invoke();
        }

        protected abstract void Load();

        /// <summary>
        /// 释放已加载的内容
        /// </summary>
        public abstract void Unload();

        /// <summary>
        /// 从文件读出精灵，以文件名命名
        /// </summary>
        protected static Sprite ReadSprite(string file)
        {
            var texture = new Texture2D();
            texture.LoadImage(File.ReadAllBytes(file));
            return new Sprite { name = Path.GetFileNameWithoutExtension(file), texture = texture };
        }
    }

    /// <summary>
    /// 图片资源
    /// </summary>
    public class AssetSprite : AssetBase
    {
        public Sprite Sprite { get; private set; }
        public bool IsValid => Sprite != null;

        public void SetApplyCallback(GameObject owner, Action apply) => Apply = apply;

        protected override void Load() => Sprite = File.Exists(FilePath) ? ReadSprite(FilePath) : null;

        public override void Unload() => Sprite = null;
    }

    /// <summary>
    /// 动图资源
    /// </summary>
    public class AssetGif : AssetBase
    {
        /// <summary>
        /// 本地完整路径，文件不存在时为空
        /// </summary>
        public string LocalPath { get; private set; } = "";

        public void SetApplyCallback(GameObject owner, Action apply, Action unapply) => Apply = apply;

        protected override void Load() => LocalPath = File.Exists(FilePath) ? Path.GetFullPath(FilePath) : "";

        public override void Unload() => LocalPath = "";
    }

    /// <summary>
    /// 图片组资源
    /// </summary>
    public class AssetGroupSprite : AssetBase
    {
        /// <summary>
        /// 组内图片，按文件名排序
        /// </summary>
        public List<Sprite> Sprites { get; private set; } = new List<Sprite>();

        public void SetApplyCallback(GameObject owner, Action apply, Action unapply) => Apply = apply;

        protected override void Load() => Sprites = Directory.Exists(FilePath)
            ? Directory.GetFiles(FilePath).OrderBy(f => f, StringComparer.Ordinal).Select(ReadSprite).ToList()
            : new List<Sprite>();

        public override void Unload() => Sprites = new List<Sprite>();
    }
}
