/*
 * Checks weapon effects, enemy animations and the band blink by setting PlayerPrefs before Start,
 * running scripted steps, and reading state back: child names and counts under
 * SpecialWeaponEffect, ParticleSystem.isPlaying, Animator.lastTrigger, positions and Text colors.
 * The color checks rely on Color equality, which is exact, and the position check on Vector3
 * equality, which allows a tiny tolerance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void EquippedWeaponBuildsItsEffectPoolPlayedInTurn()
    {
        // These are set before Start so the scene starts owning both weapons, listed with '|', and
        // with Jalapeno equipped.
        PlayerPrefs.SetString("weapons", "Jalapeno|Watermelon");
        PlayerPrefs.SetString("selectWeapon", "Jalapeno");
        Start();
        var holder = Obj("SpecialWeaponEffect").transform;
        Assert.Equal(10, holder.childCount);
        Assert.Equal("Jalapeno effect(Clone)", holder.GetChild(0).name);
        // Each call plays the next pooled effect in turn: the first call starts child 0 only, the
        // second starts child 1.
        Run("call SpecialWeapon specialWeaponEffect");
        Assert.True(holder.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.False(holder.GetChild(1).GetComponent<ParticleSystem>().isPlaying);
        Run("call SpecialWeapon specialWeaponEffect");
        Assert.True(holder.GetChild(1).GetComponent<ParticleSystem>().isPlaying);

        Run("click btnShowWeaponShop", "wait 0.2", "call scroll changeVector2 -225", "wait 0.3", "click btnChangeWeapon", "wait 0.1");
        // After the shop steps switch to Watermelon, the pool still holds ten children, now with
        // Watermelon clones first.
        Assert.Equal(10, holder.childCount);
        Assert.Equal("Watermelon effect(Clone)", holder.GetChild(0).name);
    }

    [Fact]
    public void WeaponWithoutEffectEmptiesThePool()
    {
        PlayerPrefs.SetString("selectWeapon", "Coin hammer");
        Start();
        Assert.Equal(0, Obj("SpecialWeaponEffect").transform.childCount);
        Assert.True(GameManager.instance.skillManager.isSkillWeaponDoubleCoin);
        Run("call SpecialWeapon specialWeaponEffect");
    }

    [Fact]
    public void EnemyHitDamageAndReset()
    {
        Start();
        var enemy = Get<SimpleEnemy>("SimpleEnemy");
        Run("call SimpleEnemy enemyHit");
        Assert.False(enemy.isDamage);
        Assert.Equal("deadAni1", Get<Animator>("SimpleEnemyAnimation").lastTrigger);
        Run("call SimpleEnemy enemyDamage");
        Assert.Equal("deadAni3", Get<Animator>("SimpleEnemyAnimation").lastTrigger);
        enemy.transform.position = new Vector3(4f, 2f, 1f);
        Run("call SimpleEnemyAnimation reset");
        Assert.True(enemy.isDamage);
        Assert.Equal(new Vector3(1f, 0.5f, 0f), enemy.transform.position);
    }

    [Fact]
    public void BandBlinksWhileShown()
    {
        Start();
        Run("click gameStart", "wait 0.6", "call GameManager gameOver", "click revive/btnClose");
        var text = Get<Text>("bandText");
        // Starting white, the band text is red after waiting 0.25 s and white again after 0.2 s
        // more.
        Assert.Equal(Color.white, text.color);
        Run("wait 0.25");
        Assert.Equal(Color.red, text.color);
        Run("wait 0.2");
        Assert.Equal(Color.white, text.color);
        Run("call endband hideAll", "wait 0.5");
        Assert.False(Active("band"));
    }
}
