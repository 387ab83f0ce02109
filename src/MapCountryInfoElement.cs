/*
 * Drives a country's map marker: a stability bar, a spy eye and a pulsing event icon. Init links
 * the element and its CountryModel both ways and subscribes to value updates, so stability changes
 * animate the bar. OnDestroy unsubscribes. Init must run before the Show and Hide methods, since
 * it finds the child objects they use.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;


public class MapCountryInfoElement : MonoBehaviour
{
    public CountryModel countryData;

    // 稳定度进度条
    private Transform sliderStability;
    private GameObject goSpy;
    private GameObject goEvent;

    public bool isShowEvent;
    public bool isShowSpy;

    private Tween twEvent;

    public void Init(CountryModel country)
    {
        countryData = country;
        countryData.mapCountryInfoElement = this;
        countryData.ValueUpdateEvent += OnReceiveData;

        sliderStability = transform.Find("slider_bg/slider_front");
        UpdateStability(country.stability);

        InitSpy();
        InitEvent();
        if (countryData.HasSpyInfo())
        {
            ShowSpy();
        }
    }

    private void InitSpy()
    {
        goSpy = transform.Find("eye").gameObject;
        goSpy.SetActive(false);
    }

    private void InitEvent()
    {
        goEvent = transform.Find("event").gameObject;
        goEvent.SetActive(false);
    }

    public void ShowSpy()
    {
        goSpy.transform.localScale = Vector3.zero;
        goSpy.SetActive(true);
        goSpy.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBounce);
        isShowSpy = true;
    }

    public void ShowEvent()
    {
        if (!isShowEvent)
        {
            goEvent.transform.localScale = Vector3.zero;
            goEvent.SetActive(true);
            // A loop count of -1 repeats forever, swinging the scale between zero and 2 until
            // HideEvent kills the tween. The isShowEvent guard keeps a second call from starting
            // another tween or replaying the sound.
            twEvent = goEvent.transform.DOScale(2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            isShowEvent = true;
            SoundMgr.instance.PlayClip(MapMgr.instance.gameObject, "sound_scenehome_gantanhao");
        }
    }

    public void HideSpy()
    {
        goSpy.SetActive(false);
        isShowSpy = false;
    }

    public void HideEvent()
    {
        if (twEvent != null)
        {
            twEvent.Kill();
        }

        goEvent.SetActive(false);
        isShowEvent = false;
    }
    

    public void OnReceiveData(object obj, ValueUpdateEvenArgs args)
    {
        if (args.key == EventMessage.Event_Stability_Change)
        {
            UpdateStability((float) args.newValue);
        }
    }

    public void UpdateStability(float curValue)
    {
        var max = countryData.GetMaxStability();
        // Example: stability 30 with a max of 60 gives 0.5, so over one second the bar scales to
        // half width and moves to local x 0.5.
        var value = curValue / max;
        sliderStability.DOLocalMoveX(1 - value, 1, false);
        sliderStability.DOScaleX(value, 1);
    }

    public void OnDestroy()
    {
        countryData.ValueUpdateEvent -= OnReceiveData;
    }
}
