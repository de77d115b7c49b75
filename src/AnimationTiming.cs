/*
 * Lets a user pick a unit, play each animation it supports, and see an effect prefab appear on it
 * after that animation's action delay. Awake turns an existing MaterialAssigner's object into the
 * unit. Without one, OnGUI first lists the prefabs in _units to instantiate. InitializeUnit sets
 * _spawnedUnit and _availableAnimations together and flips _initialized, which switches OnGUI to
 * the animation buttons. Clear cancels pending spawns, destroys the unit and returns to the prefab
 * list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AnimationTiming : MonoBehaviour
{
    [SerializeField] private GameObject _effectOriginal;
    [SerializeField] private List<GameObject> _units;
    bool _initialized;
    private UnitView _spawnedUnit;
    List<UnitAnimationType> _availableAnimations;


    public void Awake()
    {
        var materialAssigner = FindObjectOfType<MaterialAssigner>();
        if (materialAssigner == null)
        {
            _initialized = false;
        }
        else
        {
            InitializeUnit(materialAssigner.gameObject);
        }
    }


    public void OnGUI()
    {
        if(!_initialized)
        {
            for (var i = 0; i < _units.Count; i++)
            {
                // Buttons are stacked 20 pixels apart, so index 2 is drawn at y = 50.
                if (GUI.Button(new Rect(10, 10 + i * 20, 100, 20), _units[i].name))
                {
                    var unit = GameObject.Instantiate(_units[i]) as GameObject;
                    InitializeUnit(unit);
                }              
            }
        }
        else
        {
            for (var i = 0; i < _availableAnimations.Count; i++)
            {
                if (GUI.Button(new Rect(10, 10 + i * 20, 100, 20), _availableAnimations[i].ToString()))
                {
                    var delay = _spawnedUnit.AnimationController.ActionDelayForAnimation(_availableAnimations[i]);

                    _spawnedUnit.AnimationController.ForcePlayAnimation(_availableAnimations[i]);
                    // Invoke takes the delay in seconds and the method by its name string, so
                    // renaming SpawnEffect also breaks CancelInvoke below.
                    Invoke("SpawnEffect", delay);
                }
            }
            if (GUI.Button(new Rect(Screen.width - 110, 10, 100, 20), "Clear"))
            {
                // Pending spawns are cancelled first because SpawnEffect reads _spawnedUnit, which
                // is about to be destroyed.
                CancelInvoke("SpawnEffect");
                if(_spawnedUnit != null)
                    Destroy(_spawnedUnit.gameObject);
                _initialized = false;
            }          
        }
    }


    private void InitializeUnit(GameObject go)
    {
        // ColdInitialize runs before AnimationController is read below.
        _spawnedUnit = go.AddComponent<UnitView>();
        _spawnedUnit.ColdInitialize();
        var availableAnimations = Enum.GetValues(typeof(UnitAnimationType)).Cast<UnitAnimationType>().ToList();
        // Keeps only the enum values the controller reports having, so the menu shows just
        // playable animations.
        _availableAnimations = availableAnimations.Where(x => _spawnedUnit.AnimationController.HasAnimation(x)).ToList();
        _initialized = true;
    }


    public void SpawnEffect()
    {
        var effectGO = Instantiate(_effectOriginal) as GameObject;
        var hitEffect = effectGO.GetComponent<HitEffectHandler>();
        if (hitEffect != null)
        {
            // Floor, and any bind point not matched below, use the unit's root transform.
            var bindPointTransform = _spawnedUnit.transform;
            switch (hitEffect.BindPoint)
            {
                case UnitBindPoint.Floor:
                    bindPointTransform = _spawnedUnit.transform;
                    break;
                case UnitBindPoint.Popup:
                    bindPointTransform = _spawnedUnit.EffectsPopupTransform;
                    break;
                case UnitBindPoint.Reciever:
                    bindPointTransform = _spawnedUnit.DamageRecieverTransform;
                    break;
            }

            // Parenting with a zero local pose makes the effect follow the point. Otherwise the
            // world pose is copied once and the effect stays where it spawned.
            if (hitEffect.BindToTransform)
            {
                effectGO.transform.parent = bindPointTransform;
                effectGO.transform.localPosition = Vector3.zero;
                effectGO.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                effectGO.transform.position = bindPointTransform.position;
                effectGO.transform.eulerAngles = bindPointTransform.eulerAngles;
            }
        }
        else
        {
            // An effect with neither handler stays where Instantiate placed it.
            var attackEffect = effectGO.GetComponent<AttackEffectHandler>();
            if (attackEffect != null)
            {
                // Only the first attack transform is used. If there is none, FirstOrDefault
                // returns null.
                var transform = _spawnedUnit.ExtractAttackTransforms(attackEffect.Point).FirstOrDefault();
                if (attackEffect.BindToTransform)
                {
                    effectGO.transform.parent = transform;
                    effectGO.transform.localPosition = Vector3.zero;
                    effectGO.transform.localEulerAngles = Vector3.zero;
                }
                else
                {
                    effectGO.transform.position = transform.position;
                    effectGO.transform.eulerAngles = transform.eulerAngles;
                }
            }
        }
    }
}
