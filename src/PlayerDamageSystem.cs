/*
 * Applies each pending hit once by subtracting its damage from health, recording the struck part
 * and clearing the hit; for example, 30 damage takes health from 100 to 70.
 */
using Unity.Entities;
using Unity.Mathematics;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerDamageSystem : ComponentSystem
{
    protected override void OnUpdate()
    {
        Entities.ForEach((
            PlayerDamageData damageData,
            PlayerHealthData healthData)=>{
            if(damageData.characterPartData != null)
            {
                healthData.health-=damageData.damage;
                healthData.characterPartData = damageData.characterPartData;
                damageData.characterPartData = null;
            }}
        );
    }
}
