namespace BelsaVo.Tests
{
    /// <summary>
    /// The game server stand-in (stubs/GameServer) started once in process on the real ports, shared by the
    /// test classes that talk to it (they run one after another in one process, and the ports bind once).
    /// </summary>
    static class StandIn
    {
        public static readonly GameServer.Server Server = GameServer.Server.Start(null);
    }
}
