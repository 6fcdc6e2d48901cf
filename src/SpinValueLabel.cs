/*
 * Label that counts up to a new number over spinTime seconds instead of jumping to it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Core.Model;
using Vector3 = UnityEngine.Vector3;

public class SpinValueLabel : MonoBehaviour
{
	public float spinTime = 0.2f;
	public Text label;

	private double _targetValue;
	private double _displayValueAtChange = -1f;
	private double _displayValue = -1f;
	
	private double t = 0;
	private double _delta;

	void Awake()
	{
		label = GetComponent<Text>();
	}

	void LateUpdate()
	{
		t += Time.deltaTime;
		if (_displayValue != _targetValue)
		{
			// Progress is linear from the value shown when the target changed: from 100 to 200
			// with spinTime 0.2, at t = 0.1 it shows 150, and Math.Min stops it at the target.
			_delta = t / spinTime * (_targetValue - _displayValueAtChange);
			_displayValue = Math.Min(_targetValue, _displayValueAtChange + _delta);
			
			DisplayValue(_displayValue);
		}
	}

	public virtual void DisplayValue(double v)
	{
		label.text = NumberFormat.LetterSuffix(v);
	}
	
	public double TargetValue
	{
		get { return _targetValue; }
		set
		{
			if (value == _targetValue)
			{
				return;
			}
			_targetValue = value;
			t = 0;
			
			_displayValueAtChange = _displayValue;
			
			if (spinTime <= 0)
			{
				_displayValue = _targetValue;
				DisplayValue(_displayValue);
			}
		}
	}
	
	public double TargetValueNoAnimation
	{
		set
		{
			_targetValue = value;
			_displayValue = value;
			
			// The shown value already equals the target, so LateUpdate does nothing further.
			t = spinTime;
			
			DisplayValue(value);
		}
	}

	
}
