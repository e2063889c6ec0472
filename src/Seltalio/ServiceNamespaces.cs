// The service DTO namespaces that OrbManager, OrbPool, OrbServerManager and PlayerClientController
// name in using directives; no type of theirs is in this copy, so they stand here bare.
namespace Seltalio.Coregame.Service.DTO { }
namespace Seltalio.Shared.AssetBalancing.Service.DTO { }
