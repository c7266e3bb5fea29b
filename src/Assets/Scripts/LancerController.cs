using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LancerController : MonoBehaviour
{
    public string jobName;
    public string ratings;
    public Sprite jobImage;
    public bool hasCheck;
    public int idx;

    public Slider hpSlider;
    public int maxHp;
    public int currentHp;
    public int defaultMaxHp;
    public int maxHpInc;
    public int maxHpInc_LV;
    public int maxHpInc_LV_Magnification;

    public int damage;
    public int defaultDamage;
    public int atkInc;
    public int atkInc_LV;
    public int atkInc_LV_Magnification;
    public int skillDamage;

    public float attackSpeed;
    public float atkSpdInc;
    public int atkSpdInc_LV;
    public int aktSpdInc_LV_Magnification;
    public int maxAtkSpdInc_LV;

    public float moveSpeed;
    public float defaultMoveSpeed;
    public float moveInc;
    public int moveInc_LV;
    public int moveInc_LV_Magnification;
    public int maxMoveInc_LV;

    public int targetNum;
    public List<GameObject> targets;
    public int knockBackPer;
    public int hpAbsorption;
    public int t_damage;
    public int t_shootedDamage;

    public bool isDead;
    public bool moveState;
    public bool attackState;
    public bool skill1State;
    public bool attackCr;

    public Vector3 startRespawnPoint;
    public Animator m_Animator;
}
