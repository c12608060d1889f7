// The editor's part, played by a console program: start-up, catalog, create, skin, print.
using System;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Common;
using Common._3dpControl;
using NAssetsDatabase;
using UICommon._3dpControl;
using UIEditor;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <packs folder> <skin asset name>");
    // Exit code 1 marks a usage error and 0 a completed run.
    return 1;
}

// 1. 资源库指向资源包文件夹，启动编辑器
AssetBase.PacksFolder = args[0];
// Start builds the container from the [Register] attributes in ImageControl's assembly, so it must
// run before DependencyInjection.Container is read.
EditorStartup.Start(typeof(ImageControl.ImageControl).Assembly);
var container = DependencyInjection.Container;

// 2. 列出控件目录
var infoServices = container.ComponentRegistry.Registrations.SelectMany(r => r.Services)
    .OfType<KeyedService>().Where(s => s.ServiceType == typeof(IControlInfo));
foreach (var service in infoServices)
{
    var info = (IControlInfo)container.ResolveService(service);
    // The ?. gives null when an info class has no ControlCatalogAttribute, and that prints as an
    // empty catalog.
    var catalog = info.GetType().GetCustomAttribute<ControlCatalogAttribute>()?.Type;
    Console.WriteLine($"control: {info.Type}, name {info.ControlName}, tooltip {info.Tooltip}, catalog {catalog}, thumbnail {(info.ThumbnailTexture != null ? "loaded" : "missing")}");
}

// 3. 创建控件
var control = (ImageControl.ImageControl)container.ResolveKeyed<IControlFactory>("ImageControl").Create();

// 4. 应用缺省皮肤
var skin = (ImageControl.ImageSkinSuite)container.ResolveKeyed<SkinSuiteBase>(typeof(ImageControl.ImageControl));
// The asset name is set before Apply, matching the order the tests use to see the skin's sprite on
// the control.
skin.ImageSkinDefine.AssetName = args[1];
skin.Apply(control.gameObject);

// 5. 打印控件状态
var sprite = control.GetImage().sprite;
Console.WriteLine($"image type {control.ImageType}, fps {control.Fps}, play mode {control.PlayMode}, fill {control.FillMethod} {control.FillAmount}, colour {control.Color}");
// The sprite can be null, for example when the skin file was not found in the pack.
Console.WriteLine(sprite != null ? $"sprite: {sprite.name}" : "sprite: none");
return 0;
