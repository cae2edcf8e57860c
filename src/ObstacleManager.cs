/*
 * Recycles a pooled obstacle into the shared free list on rBreak once the player car has passed it
 * or hit it, and the public reset methods recycle every obstacle in use. A hit plays a blast, adds
 * 100 to the enemy score, spawns fire particles and shows a red +100 text taken from the shared
 * score-text pool. Passed obstacles add to MissionManager's avoid counter while mission 3 is
 * current.
 */
using System;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    private TextMesh ObsScoreDisplay;
    public CreateList rBreak;
    private GameObject resetObs;
    private Transform _TransObstacle;
    /// <summary>
    /// Holds whichever obstacle ran Awake last, since every pooled obstacle assigns itself here.
    /// </summary>
    public static ObstacleManager ObstacleInstance;

    private void Awake()
    {
        ObstacleInstance = this;
    }

    private void ObstacleStoreInList()
    {
        // Same recycling as Update, but triggered once the car is 10 units past the obstacle
        // rather than 30.
        if (CarMove.CarMoveInstance.car.position.z - 10f > base.transform.position.z)
        {
            if (MissionManager.Instance.currMission == 3)
            {
                MissionManager.Instance.totalAvoidObstacle++;
                MissionManager.Instance.CheckMissionCompleteORNot();
            }
            if (!this.rBreak.RoadBreakList.Contains(base.gameObject))
            {
                this.rBreak.RoadBreakList.Add(base.gameObject);
                base.gameObject.SetActive(false);
                this.rBreak.UseObstacleList.Remove(base.gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider cldr)
    {
        // The Contains check keeps a second trigger from scoring or recycling the same obstacle
        // twice.
        if (cldr.gameObject.CompareTag("playerCar") && !this.rBreak.RoadBreakList.Contains(base.gameObject))
        {
            SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
            this.rBreak.RoadBreakList.Add(base.gameObject);
            UIScript.UIScriptInstance.enemyScore += 100;
            ParticleManager.Instance.Rocket_ObstacleFireParticle(this._TransObstacle.position);
            // Takes the first entry of eCarScoreList, so that pool must hold at least one text
            // when a hit occurs.
            this.ObsScoreDisplay = this.rBreak.eCarScoreList[0];
            this.ObsScoreDisplay.transform.position = this._TransObstacle.position;
            this.ObsScoreDisplay.color = Color.red;
            this.ObsScoreDisplay.text = "+100";
            this.ObsScoreDisplay.gameObject.SetActive(true);
            this.rBreak.eCarScoreList.RemoveAt(0);
            this.rBreak.UseeCarScoreList.Add(this.ObsScoreDisplay);
            base.gameObject.SetActive(false);
            this.rBreak.UseObstacleList.Remove(base.gameObject);
        }
    }

    public void ResetObstacle()
    {
        // The count is captured first because each pass removes index 0; with three obstacles in
        // use the loop runs three times and empties the list.
        int count = this.rBreak.UseObstacleList.Count;
        for (int i = 0; i < count; i++)
        {
            this.resetObs = this.rBreak.UseObstacleList[0];
            this.rBreak.RoadBreakList.Add(this.resetObs);
            this.rBreak.UseObstacleList.Remove(this.resetObs);
            this.resetObs.SetActive(false);
        }
    }

    public void SaveMeResetObstacle()
    {
        int count = this.rBreak.UseObstacleList.Count;
        for (int i = 0; i < count; i++)
        {
            this.resetObs = this.rBreak.UseObstacleList[0];
            ParticleManager.Instance.Rocket_ObstacleFireParticle(this.resetObs.transform.position);
            this.rBreak.RoadBreakList.Add(this.resetObs);
            this.rBreak.UseObstacleList.Remove(this.resetObs);
            this.resetObs.SetActive(false);
        }
    }

    private void Start()
    {
        this._TransObstacle = base.transform;
    }

    private void Update()
    {
        // Deactivating the obstacle stops its Update, so this block normally runs once per
        // placement.
        if (CarMove.CarMoveInstance.car.position.z - 30f > base.transform.position.z)
        {
            if (MissionManager.Instance.currMission == 3)
            {
                MissionManager.Instance.totalAvoidObstacle++;
                MissionManager.Instance.CheckMissionCompleteORNot();
            }
            if (!this.rBreak.RoadBreakList.Contains(base.gameObject))
            {
                this.rBreak.RoadBreakList.Add(base.gameObject);
                base.gameObject.SetActive(false);
                this.rBreak.UseObstacleList.Remove(base.gameObject);
            }
        }
    }
}
