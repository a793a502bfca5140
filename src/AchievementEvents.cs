/*
 * Singleton hub between play code and the achievement objects. Awake makes 33 achievements, each
 * with its threshold. Play code then calls the Fire methods, and each one raises its matching
 * event for every subscriber. Updated is raised from Update once per frame. The instance is stored
 * before any achievement is made.
 */
using System;

/// <summary>
/// Creates the game's achievements and raises the play events they count. Lives across scenes,
/// so the achievements are made once and each run reaches the same ones.
/// </summary>
public class AchievementEvents : Singleton<AchievementEvents>
{
    /// <summary>
    /// Raised every frame.
    /// </summary>
    public event Action Updated;
    /// <summary>
    /// Each of these is raised by its Fire method below; play code calls those methods rather than
    /// raising the events itself.
    /// </summary>
    public event Action MainCarStart;
    public event Action MainCarStop;
    public event Action<CarType> CarCrash;
    public event Action CrossroadCrossed;
    public event Action RailwayCrossed;
    public event Action RiverTrigger;

    private void Awake()
    {
        // The achievements reach Instance while they are made, before Singleton has stored it.
        instance = this;
        DontDestroyOnLoad(gameObject);

        // Crash counts per traffic type: 5, 25, 100 and 200 crashes for each of the four types,
        // sixteen achievements in all.
        new CollideWithCarAchievement(5, CarType.Police, SocialIds.achievement_crash_with_police_5, null);
        new CollideWithCarAchievement(25, CarType.Police, SocialIds.achievement_crash_with_police_25, null);
        new CollideWithCarAchievement(100, CarType.Police, SocialIds.achievement_crash_with_police_100, null);
        new CollideWithCarAchievement(200, CarType.Police, SocialIds.achievement_crash_with_police_200, null);
        new CollideWithCarAchievement(5, CarType.Limo, SocialIds.achievement_crash_with_limo_5, null);
        new CollideWithCarAchievement(25, CarType.Limo, SocialIds.achievement_crash_with_limo_25, null);
        new CollideWithCarAchievement(100, CarType.Limo, SocialIds.achievement_crash_with_limo_100, null);
        new CollideWithCarAchievement(200, CarType.Limo, SocialIds.achievement_crash_with_limo_200, null);
        new CollideWithCarAchievement(5, CarType.Cortage, SocialIds.achievement_crash_with_cortage_5, null);
        new CollideWithCarAchievement(25, CarType.Cortage, SocialIds.achievement_crash_with_cortage_25, null);
        new CollideWithCarAchievement(100, CarType.Cortage, SocialIds.achievement_crash_with_cortage_100, null);
        new CollideWithCarAchievement(200, CarType.Cortage, SocialIds.achievement_crash_with_cortage_200, null);
        new CollideWithCarAchievement(5, CarType.AutoTruck, SocialIds.achievement_crash_with_auto_transporter_5, null);
        new CollideWithCarAchievement(25, CarType.AutoTruck, SocialIds.achievement_crash_with_auto_transporter_25, null);
        new CollideWithCarAchievement(100, CarType.AutoTruck, SocialIds.achievement_crash_with_auto_transporter_100, null);
        new CollideWithCarAchievement(200, CarType.AutoTruck, SocialIds.achievement_crash_with_auto_transporter_200, null);

        // Distance thresholds in km: 1, 4 and 8 without a lane change, and 3, 5 and 7 without
        // braking.
        new DistanceWithoutChangingLineAchievement(1f, SocialIds.achievement_1_km_without_changing_the_lane, null);
        new DistanceWithoutChangingLineAchievement(4f, SocialIds.achievement_4_km_without_changing_the_lane, null);
        new DistanceWithoutChangingLineAchievement(8f, SocialIds.achievement_8_km_without_changing_the_lane, null);
        new DistanceWithoutBrakeAchievement(3f, SocialIds.achievement_3_km_without_pressing_the_brake_pedal, null);
        new DistanceWithoutBrakeAchievement(5f, SocialIds.achievement_5_km_without_pressing_the_brake_pedal, null);
        new DistanceWithoutBrakeAchievement(7f, SocialIds.achievement_7_km_without_pressing_the_brake_pedal, null);

        // Count thresholds: crossroads 25/100/400, lane changes 30/150/1000, railway crossings
        // 20/100/300.
        new CrossroadCountAchievement(25, SocialIds.achievement_crossed_25_intersections, null);
        new CrossroadCountAchievement(100, SocialIds.achievement_crossed_100_intersections, null);
        new CrossroadCountAchievement(400, SocialIds.achievement_crossed_400_intersections, null);
        new ChangeLineCountAchievement(30, SocialIds.achievement_crossed_30_lanes, null);
        new ChangeLineCountAchievement(150, SocialIds.achievement_crossed_150_lanes, null);
        new ChangeLineCountAchievement(1000, SocialIds.achievement_crossed_1000_lanes, null);
        new RailwayCountAchievement(20, SocialIds.achievement_crossed_20_railroad_lanes, null);
        new RailwayCountAchievement(100, SocialIds.achievement_crossed_100_railroad_lanes, null);
        new RailwayCountAchievement(300, SocialIds.achievement_crossed_300_railroad_lanes, null);

        // Achievements tied to a single event rather than a count.
        new CarFlipAchievement(SocialIds.achievement_flip_car, null);
        new FlyToRiverAchievement(SocialIds.achievement_fly_to_river, null);
    }

    private void Update()
    {
        // An event with no subscribers is null, so every raise here is guarded; when no one is
        // attached, nothing happens.
        if (Updated != null)
            Updated();
    }

    public void FireMainCarStart()
    {
        if (MainCarStart != null)
            MainCarStart();
    }

    public void FireMainCarStop()
    {
        if (MainCarStop != null)
            MainCarStop();
    }

    public void FireCarCrash(CarType type)
    {
        // The crashed car's type is passed on unchanged to every subscriber.
        if (CarCrash != null)
            CarCrash(type);
    }

    public void FireCrossroadCrossed()
    {
        if (CrossroadCrossed != null)
            CrossroadCrossed();
    }

    public void FireRailwayCrossed()
    {
        if (RailwayCrossed != null)
            RailwayCrossed();
    }

    public void FireRiverTrigger()
    {
        if (RiverTrigger != null)
            RiverTrigger();
    }
}
