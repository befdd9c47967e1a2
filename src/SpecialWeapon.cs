/*
 * Builds and replays particle effects for the equipped special weapon. checkSpecialWeaponUpdate
 * takes the weapon object and destroys the previous effects under the SpecialWeaponEffect holder.
 * It then matches the weapon's name against a fixed list and instantiates ten copies of that
 * weapon's particle prefab into a pool. specialWeaponEffect plays the pooled particle systems one
 * at a time in rotation. It does nothing until a listed weapon has been set up.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpecialWeapon : MonoBehaviour
{
    // one
    public GameObject cleaverParticle;
    //two
    public GameObject goldChunkParticle;
    //three
    public GameObject cornParticle;
    //four
    public GameObject deadlySealParticle;
    //five
    public GameObject jalapenoParticle;
    //six
    public GameObject watermelonParticle;

    /// <summary>
    /// Parent transform for every pooled effect; Awake finds it by name, so a GameObject named
    /// SpecialWeaponEffect must exist when this component wakes.
    /// </summary>
    Transform SpecialWeaponEffectHolder;
    bool isSpecialWeaponEffect;

    enum WeaponEffectType {
        kDefaultParticle
    };
    WeaponEffectType weaponEffectType;

    string[] weaponList = {
        "Cleaver",
        "Gold chunk",
        "Corn",
        "Deadly seal",
        "Jalapeno",
        "Watermelon",
    };

    System.Collections.ArrayList effectPool;
    int particleEffectIndex;

    private void Awake() {
        isSpecialWeaponEffect = false;
        SpecialWeaponEffectHolder = GameObject.Find("SpecialWeaponEffect").transform;
        effectPool = new ArrayList(10);
        particleEffectIndex = 0;
    }

    public void checkSpecialWeaponUpdate(GameObject weapon) {

        //이팩트 초기화
        for (int i = 0; i < SpecialWeaponEffectHolder.transform.childCount; i++)
        {
            // Destroy takes effect only at the end of the frame, so childCount and the child
            // indices stay stable while this loop removes every old effect.
            Destroy(SpecialWeaponEffectHolder.transform.GetChild(i).transform.gameObject);
        }
        //삭제

        isSpecialWeaponEffect = false;

        // The pool and its index are reset together, so specialWeaponEffect never indexes past the
        // new pool.
        effectPool.Clear();
        particleEffectIndex = 0;

        // Drops the last seven characters of the object name, so "Corn(Clone)" becomes "Corn"; a
        // name shorter than seven characters makes Substring throw.
        String givenWeapon = weapon.name.Substring(0, weapon.name.Length - 7);
        Debug.Log(givenWeapon);

        int index = 0;

        // The loop stops at the first match; for any name not in weaponList, isSpecialWeaponEffect
        // stays false and specialWeaponEffect does nothing.
        do
        {
            if (givenWeapon.Equals(weaponList[index]))
            {
                weaponEffectType = WeaponEffectType.kDefaultParticle;
                isSpecialWeaponEffect = true;
            }
            index++;

        } while (!isSpecialWeaponEffect && index != weaponList.Length);

        // Each branch pools ten instances. Only the Cleaver copies are placed at (0, 0.2, 0); the
        // others keep their prefab position when parented.
        if (givenWeapon.Equals("Cleaver"))
        {
            for (int i = 0; i < 10; i++)
            {
                var go = Instantiate(cleaverParticle, new Vector3(0f, 0.2f, 0f), Quaternion.identity);
                go.transform.SetParent(SpecialWeaponEffectHolder);

                // The pool stores the ParticleSystem component, not the GameObject, because
                // specialWeaponEffect casts entries back to ParticleSystem.
                effectPool.Add(go.GetComponent<ParticleSystem>());
            }
        }
        else if (givenWeapon.Equals("Gold chunk"))
        {
            for (int i = 0; i < 10; i++)
            {
                var go = Instantiate(goldChunkParticle);
                go.transform.SetParent(SpecialWeaponEffectHolder);

                effectPool.Add(go.GetComponent<ParticleSystem>());
            }
        }
        else if (givenWeapon.Equals("Corn"))
        {
            for (int i = 0; i < 10; i++)
            {
                var go = Instantiate(cornParticle);
                go.transform.SetParent(SpecialWeaponEffectHolder);

                effectPool.Add(go.GetComponent<ParticleSystem>());
            }
        }
        else if (givenWeapon.Equals("Deadly seal"))
        {
            for (int i = 0; i < 10; i++)
            {
                var go = Instantiate(deadlySealParticle);
                go.transform.SetParent(SpecialWeaponEffectHolder);

                effectPool.Add(go.GetComponent<ParticleSystem>());
            }
        }
        else if (givenWeapon.Equals("Jalapeno"))
        {
            for (int i = 0; i < 10; i++)
            {
                var go = Instantiate(jalapenoParticle);
                go.transform.SetParent(SpecialWeaponEffectHolder);

                effectPool.Add(go.GetComponent<ParticleSystem>());
            }
        }
        else if (givenWeapon.Equals("Watermelon"))
        {
            for (int i = 0; i < 10; i++)
            {
                var go = Instantiate(watermelonParticle);
                go.transform.SetParent(SpecialWeaponEffectHolder);

                effectPool.Add(go.GetComponent<ParticleSystem>());
            }
        }
    }

    public void specialWeaponEffect() {

        // Before a listed weapon is set up, the flag is false and the call does nothing; the Count
        // check also keeps the modulo below from dividing by zero.
        if (isSpecialWeaponEffect && effectPool.Count > 0)
        {
            ParticleSystem effect = effectPool[particleEffectIndex] as ParticleSystem;

            effect.Play();

            // With ten pooled systems the index cycles 0 through 9 and back, so the same system is
            // played again only after nine other calls.
            particleEffectIndex = (particleEffectIndex + 1) % effectPool.Count;
        }
    }
}
