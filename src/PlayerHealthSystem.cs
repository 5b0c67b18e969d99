/*
 * Turns character deaths into ragdolls, score and level restarts. It caches UIData, GameData and
 * AdsData once per scene. Each frame, a character whose health is at or under zero is latched as
 * dead, ragdolled and pushed along the bullet direction, and it is counted and scored if it is an
 * enemy. Enough enemy deaths, or the player's own death, lead to WaitRestart reloading the active
 * scene.
 */
using Unity.Entities;
using Unity.Mathematics;
using UnityEngine;
using TMPro;
using System.Threading.Tasks;
using System;
using UnityEngine.SceneManagement;

public class PlayerHealthSystem : ComponentSystem 
{
    bool once;
    PlayerHealthData mHealthData;
    UIData uiData;
    int score;

    GameData gameData;
    AdsData adsData;
    bool scoreReset;

    /// <summary>
    /// Enemy deaths needed for a restart: with 3, the third kill sets enemyDiesCount back to 0 and
    /// starts a reload.
    /// </summary>
    int dieCount = 3;

    protected override void OnUpdate()
    {
        // Runs on the first frame and again whenever the cached UIData no longer exists, as after
        // a scene reload, so the references and the score label are refreshed.
        if (!uiData)
        {
            scoreReset = false;

            Entities.ForEach((UIData uiData) => 
            {
                this.uiData = uiData;
            });

            Entities.ForEach((GameData gameData, AdsData adsData) =>
            {
                this.gameData = gameData;
                this.adsData = adsData;
            });
        }

        if (!scoreReset)
        {
            scoreReset = true;
            uiData.ScoreTxt.text = $"Score: {score}";
        }

        // The lambda is async, so each call returns to ForEach at its first await and the restart
        // delay runs on without holding up the frame.
        Entities.ForEach(async (PlayerHealthData healthData, PlayerDamageData damageData, PlayerRagdollData ragdollData, PlayerAnimatorData animData, InputData inputData) => 
        {
            if (healthData.characterPartData != null)
            {
                if (!mHealthData)
                {
                    mHealthData = healthData;
                }

                // PlayerDamageSystem has already taken the damage from health, so death happens when
                // health is at or under zero.
                if (healthData.health <= 0)
                {
                    // Die latches, so each character scores, counts and ragdolls only once while
                    // health stays at or under zero on later frames.
                    if (!healthData.Die)
                    {
                        healthData.Die = true;

                        // Only enemy deaths are kills; kills made after the player has died do not
                        // add to the score.
                        bool enemy = healthData.GetComponent<EnemyTag>();
                        if (enemy && !gameData.playerDie)
                            uiData.ScoreTxt.text = $"Score: {++score}";

                        if (enemy)
                            gameData.enemyDiesCount++;

                        Debug.Log("Die");

                        for (int i = 0; i < ragdollData.characterParts.Length; i++)
                        {
                            ragdollData.characterParts[i].EnableRigidbody(true);
                        }

                        animData.anim.enabled = false;

                        once = true;

                        // Example: bulletDir (1, 0) with force 50 gives (50, 0), and only its x
                        // and y reach ApplyForce.
                        var force = damageData.bulletDir * damageData.force;

                        healthData.characterPartData.ApplyForce(new float2(force.x, force.y));
                    }
                }
            }

            // Checked for every matching character each frame, dead or not, and zeroing the
            // counter first keeps later checks from starting more restarts.
            if (gameData.enemyDiesCount >= dieCount)
            {
                gameData.enemyDiesCount = 0;

                adsData.finishWatch = true;

                await WaitRestart();
            }
        });

        Entities.ForEach(async (PlayerHealthData healthData, PlayerTag playerTag) =>
        {
            if (healthData.Die)
            {
                if (!gameData.playerDie)
                {
                    gameData.playerDie = true;
                    
                    // Shows the final score and then zeroes it, so the reloaded scene starts from
                    // 0.
                    uiData.ScoreTxt.text = $"Score: {score}";

                    score = 0;

                    adsData.ShowAds();

                    await WaitRestart();                 
                }
            }
        });
    }

    async Task WaitRestart()
    {
        // Waits 3 seconds, then polls once a second until finishWatch is true; the enemy path sets
        // it beforehand, so that reload comes after about 3 seconds.
        await Task.Delay(TimeSpan.FromSeconds(3));

        while(!adsData.finishWatch)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
