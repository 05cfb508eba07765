/*
 * Gives static shortcuts to the scene controllers held by the GameController singleton. Each one
 * reads instance on every access, so a use before GameController.Awake has run finds no instance.
 */
using drataVio.town;

namespace scene
{
    public static class Controllers
    {
        public static battle.BattleController battle => GameController.instance.battle;
        public static TownController town => GameController.instance.town;
        public static NpcTownController npc => GameController.instance.npc;
        public static ChallengeTownController challenge => GameController.instance.challenge;
        public static GroupWarTownController groupWar => GameController.instance.groupWar;
        public static TransportTownController transport => GameController.instance.transport;
        public static OutpostTownController outpost => GameController.instance.outpost;
        public static drataVio.map.MapController map => GameController.instance.map;
    }
}
