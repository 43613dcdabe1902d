// The level prefabs "PassPrefab/passN" that SceneService loads: each holds its level service with the
// level number (from the service's "WOpenPassN" event), built by the engine stand-in with blank objects
// in its serialized fields. A level whose jobs need more of its prefab's wiring gets it in
// start/Levels/PassN.cs (the Wire method of that level).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>
    /// There is no level 18. No resource is registered for it, and LevelPrefab(18) throws
    /// KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<int, Type> LevelTypes = new Dictionary<int, Type>
    {
        { 1, typeof(PassOneService) },
        { 2, typeof(PassTwoService) },
        { 3, typeof(PassThreeService) },
        { 4, typeof(Pass4Service) },
        { 5, typeof(PassFiveService) },
        { 6, typeof(Pass6_NewService) },
        { 7, typeof(PassSevenService) },
        { 8, typeof(PassEightService) },
        { 9, typeof(Pass9Service) },
        { 10, typeof(Pass10Service_New) },
        { 11, typeof(Pass11Service_New) },
        { 12, typeof(Pass12Service_New) },
        { 13, typeof(Pass13Service) },
        { 14, typeof(PassJD1_Service_New) },
        { 15, typeof(Pass15Service) },
        { 16, typeof(Pass16Service) },
        { 17, typeof(Pass17Service) },
        { 19, typeof(Pass19Service) },
        { 20, typeof(PassTL3_Service_New) },
        { 21, typeof(PassTL4_Service_New) },
    };

    /// <summary>Registers every level prefab; each is built the first time SceneService loads it.</summary>
    static void RegisterLevels()
    {
        // Each foreach iteration has its own level variable, so every lambda builds its own level.
        foreach (KeyValuePair<int, Type> level in LevelTypes)
            Host.RegisterResource("PassPrefab/pass" + level.Key, () => LevelPrefab(level.Key).gameObject);
    }

    public static PassManageService LevelPrefab(int n)
    {
        // Every type in LevelTypes must derive from PassManageService, or this cast throws.
        PassManageService pass = (PassManageService)Host.Prefab(LevelTypes[n], "pass" + n);
        // level is set before wiring, so a Wire method can read it.
        pass.level = n;
        // This switch must match LevelTypes. A key without a case here is built with blank fields
        // only.
        switch (n)
        {
            case 1: Wire1((PassOneService)pass); break;
            case 2: Wire2((PassTwoService)pass); break;
            case 3: Wire3((PassThreeService)pass); break;
            case 4: Wire4((Pass4Service)pass); break;
            case 5: Wire5((PassFiveService)pass); break;
            case 6: Wire6((Pass6_NewService)pass); break;
            case 7: Wire7((PassSevenService)pass); break;
            case 8: Wire8((PassEightService)pass); break;
            case 9: Wire9((Pass9Service)pass); break;
            case 10: Wire10((Pass10Service_New)pass); break;
            case 11: Wire11((Pass11Service_New)pass); break;
            case 12: Wire12((Pass12Service_New)pass); break;
            case 13: Wire13((Pass13Service)pass); break;
            case 14: Wire14((PassJD1_Service_New)pass); break;
            case 15: Wire15((Pass15Service)pass); break;
            case 16: Wire16((Pass16Service)pass); break;
            case 17: Wire17((Pass17Service)pass); break;
            case 19: Wire19((Pass19Service)pass); break;
            case 20: Wire20((PassTL3_Service_New)pass); break;
            case 21: Wire21((PassTL4_Service_New)pass); break;
        }
        return pass;
    }

    /// <summary>
    /// A partial method with no body is removed along with its calls, so a level without its own
    /// file still compiles and keeps its blank fields.
    /// </summary>
    static partial void Wire1(PassOneService pass);
    static partial void Wire2(PassTwoService pass);
    static partial void Wire3(PassThreeService pass);
    static partial void Wire4(Pass4Service pass);
    static partial void Wire5(PassFiveService pass);
    static partial void Wire6(Pass6_NewService pass);
    static partial void Wire7(PassSevenService pass);
    static partial void Wire8(PassEightService pass);
    static partial void Wire9(Pass9Service pass);
    static partial void Wire10(Pass10Service_New pass);
    static partial void Wire11(Pass11Service_New pass);
    static partial void Wire12(Pass12Service_New pass);
    static partial void Wire13(Pass13Service pass);
    static partial void Wire14(PassJD1_Service_New pass);
    static partial void Wire15(Pass15Service pass);
    static partial void Wire16(Pass16Service pass);
    static partial void Wire17(Pass17Service pass);
    static partial void Wire19(Pass19Service pass);
    static partial void Wire20(PassTL3_Service_New pass);
    static partial void Wire21(PassTL4_Service_New pass);
}
