/*
 * Runs the image control through the editor start-up and the Autofac container, as the editor
 * would. The constructor builds a temporary packs folder holding a pack with a.png, x.gif and a
 * group folder. It then points AssetBase.PacksFolder at that folder and restarts the editor, so
 * each test resolves from a freshly built container, and Dispose deletes the folder. Test
 * parallelization is turned off because the packs folder and DependencyInjection.Container are
 * static and every test replaces them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Common;
using Common._3dpControl;
using NAssetsDatabase;
using OwnBuilt.Extend;
using OwnBuilt.UI;
using UICommon._3dpControl;
using UIEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageControl.Tests
{
    /// <summary>
    /// 经编辑器启动与容器测试图片控件的各项工作
    /// </summary>
    public class ImageControlTests : IDisposable
    {
        const string Pack = "pack";
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own temporary
        /// folder.
        /// </summary>
        readonly string _packs = Directory.CreateTempSubdirectory().FullName;

        public ImageControlTests()
        {
            Directory.CreateDirectory(Path.Combine(_packs, Pack, "group"));
            // The group files are written b before a, so the order checked later comes from
            // sorting by name and not from creation order; one byte is enough content for the
            // loader to read.
            foreach (var file in new[] { "a.png", "x.gif", "group/b.png", "group/a.png" })
                File.WriteAllBytes(Path.Combine(_packs, Pack, file), new byte[] { 1 });
            AssetBase.PacksFolder = _packs;
            // Start builds a new container, replacing the one left by the previous test.
            EditorStartup.Start(typeof(ImageControl).Assembly);
        }

        public void Dispose() => Directory.Delete(_packs, true);

        /// <summary>
        /// "ImageControl" is the key the factory is registered under; example/Program.cs resolves
        /// it the same way.
        /// </summary>
        static IControlFactory Factory => DependencyInjection.Container.ResolveKeyed<IControlFactory>("ImageControl");

        static ImageControl Create() => (ImageControl)Factory.Create();

        [Fact]
        public void StartUpInitializesTheModule()
        {
            var console = Console.Out;
            var log = new StringWriter();
            // Console output is captured only around this second Start call and is restored in
            // finally, so a throwing Start cannot leave later tests writing into the StringWriter.
            Console.SetOut(log);
            try
            {
                EditorStartup.Start(typeof(ImageControl).Assembly);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Module <Image> Initialize", log.ToString());
        }

        [Fact]
        public void CatalogEntryDescribesTheControl()
        {
            var info = DependencyInjection.Container.ResolveKeyed<IControlInfo>("ImageInfo");
            Assert.Equal("ImageControl", info.Type);
            Assert.Equal("图片", info.ControlName);
            Assert.Equal("图片", info.Tooltip);
            Assert.Equal(ControlCatalogAttribute.CatalogType.VisualEffect, info.GetType().GetCustomAttribute<ControlCatalogAttribute>().Type);
            Assert.NotNull(info.ThumbnailTexture);
        }

        [Fact]
        public void CreateGivesAControlWithItsDefaults()
        {
            var control = Create();
            var image = control.GetImage();
            Assert.Equal(1f, image.fillAmount);
            Assert.Equal(Image.FillMethod.Radial360, image.fillMethod);
            Assert.Equal(new Color(1, 1, 1, 1), image.color);
            Assert.Equal(FrameAnimFpsType.FPS_24, control.Fps);
            Assert.Equal(FrameAnimPlayType.PlayForever, control.PlayMode);
            Assert.Equal(FilledType.FillDynamicImage, control.FillType);
            Assert.Equal("", control.GifPath);
        }

        [Fact]
        public void MountAddsAnInitializedControlAndRejectsNull()
        {
            var template = new GameObject();
            template.AddComponent<ImageExtend>();
            // Mount works on an existing template that already carries ImageExtend; a fill amount
            // of 1 shows the defaults were applied to the mounted control as well.
            var control = (ImageControl)Factory.Mount(template);
            Assert.Same(control, template.GetComponent<ImageControl>());
            Assert.Equal(1f, control.GetImage().fillAmount);
            Assert.Throws<ArgumentNullException>(() => Factory.Mount(null));
        }

        [Fact]
        public void ImageTypeSwitchesSources()
        {
            var control = Create();
            var staticSource = control.ImageSource;
            staticSource.Pick(Pack, "a.png");
            // Sprites are named after their file without its extension, so a.png becomes "a".
            Assert.Equal("a", control.GetImage().sprite.name);

            // Leaving Static unloads the static source and clears StaticImg.
            control.ImageType = ImageType.Sequence;
            Assert.False(staticSource.IsValid);
            Assert.Null(control.StaticImg);
            var group = control.SquenceSprites;
            group.Pick(Pack, "group");
            // The group's sprites come back ordered by name, a before b, whatever order the files
            // were written in.
            Assert.Equal(new[] { "a", "b" }, control.SquenceList.Select(s => s.name));

            control.ImageType = ImageType.FrameAnim;
            // Leaving Sequence empties both the group asset and the sequence list.
            Assert.Empty(group.Sprites);
            Assert.Empty(control.SquenceList);
            control.GifSource.Pick(Pack, "x.gif");
            // GifPath is the full local path; _packs is already a full path, taken from FullName.
            Assert.Equal(Path.Combine(_packs, Pack, "x.gif"), control.GifPath);

            var frame = new Sprite();
            control.StaticImg = frame;
            // Assigning the type the control already has leaves the sprite set just before in
            // place.
            control.ImageType = ImageType.FrameAnim;
            Assert.Same(frame, control.StaticImg);
        }

        [Fact]
        public void DisplaySettingsReachTheImage()
        {
            var control = Create();
            var image = control.GetImage();
            control.Color = new Color(1, 0, 0, 1);
            control.FillAmount = 0.5f;
            control.FillMethod = Image.FillMethod.Horizontal;
            control.OriginVertical = Image.OriginVertical.Top;
            // With a horizontal fill method the vertical origin leaves fillOrigin at 0; the
            // horizontal origin Right then sets it to 1, its index in the enum.
            Assert.Equal(0, image.fillOrigin);
            control.OriginHorizontal = Image.OriginHorizontal.Right;
            Assert.Equal((new Color(1, 0, 0, 1), 0.5f, 1), (image.color, image.fillAmount, image.fillOrigin));
        }

        [Fact]
        public void PlayReplaysOnlyLiveSequencesSetToPlayOnce()
        {
            // Builds a Sequence control with the given play mode and the two-image group picked.
            ImageControl Sequence(FrameAnimPlayType playMode)
            {
                var control = Create();
                control.ImageType = ImageType.Sequence;
                control.PlayMode = playMode;
                control.SquenceSprites.Pick(Pack, "group");
                return control;
            }
            var once = Sequence(FrameAnimPlayType.PlayOnce);
            var forever = Sequence(FrameAnimPlayType.PlayForever);
            var destroyed = Sequence(FrameAnimPlayType.PlayOnce);
            // Destroy sends OnDestroy to the game object's components, so this control must not
            // respond to the later switch to Play.
            UnityEngine.Object.Destroy(destroyed.gameObject);

            ((Runtime)DependencyInjection.Container.Resolve<IRuntime>()).Switch(RuntimeMode.Play);

            // Only the live PlayOnce control shows its first frame; picking the group alone sets
            // no sprite, so the other two stay null.
            Assert.Equal("a", once.GetImage().sprite.name);
            Assert.Null(forever.GetImage().sprite);
            Assert.Null(destroyed.GetImage().sprite);
        }

        [Fact]
        public void SkinShowsItsSpriteOnStaticControlsOnly()
        {
            var skin = DependencyInjection.Container.ResolveKeyed<SkinSuiteBase>(typeof(ImageControl));
            // The skin's DefaultIdentifier serves as the pack folder name, so the skin asset has
            // to be written there.
            Directory.CreateDirectory(Path.Combine(_packs, skin.DefaultIdentifier));
            File.WriteAllBytes(Path.Combine(_packs, skin.DefaultIdentifier, "skin.png"), new byte[] { 1 });
            ((ImageSkinSuite)skin).ImageSkinDefine.AssetName = "skin.png";
            var still = Create();
            var sequence = Create();
            sequence.ImageType = ImageType.Sequence;

            skin.Apply(still.gameObject);
            skin.Apply(sequence.gameObject);

            Assert.Equal("skin", still.GetImage().sprite.name);
            // The skin shows its sprite on static controls only; the sequence control keeps no
            // sprite.
            Assert.Null(sequence.GetImage().sprite);
        }

        [Fact]
        public void InspectorRejectsNull()
        {
            Assert.Throws<ArgumentNullException>(() => new GameObject().AddComponent<ImageInspector>().Bind(null));
        }

        [Fact]
        public void LeftClickRaisesOnClick()
        {
            var control = Create();
            var clicks = 0;
            control.OnClick.AddListener(() => clicks++);
            // The click handler sits on the control's game object; of the two clicks only the left
            // one raises OnClick.
            var handler = control.GetComponent<ImageClickHandler>();
            handler.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
            handler.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right });
            Assert.Equal(1, clicks);
        }
    }
}
