// The game's own namespaces that files name in using directives while no type of theirs is in this
// copy; each stands here bare so that those directives resolve.
namespace ArmyGeneral.Server { }
namespace ArmyGeneralServerScripts { }
namespace Magic { }
namespace PelmeTra { }
namespace Seltalio.ChartBoost { }
namespace Seltalio.Common.UI { }
namespace Seltalio.Commons { }
namespace Seltalio.Plugins.Utilities { }
namespace Seltalio.Coregame.Service.DTO { }
namespace Seltalio.Shared.AssetBalancing.Service.DTO { }
namespace UI { }
namespace UIAnimation { }
