/*
 * Models one step of a sequence that either waits, moves the TEC temperature setpoint, or moves
 * the LD output setpoint, and exposes its settings as string properties for data binding. Edits
 * arrive as text through TargetValue and RampValue, which parse, round or clamp, and store into
 * private fields. Invoke then runs the step on the calling thread, pacing itself in ticks of
 * S4FCSpecs.SequenceStepInterval milliseconds, writing setpoints through
 * S4FCDataService.SetReport, and passing the LD output reached on to the next step through a ref
 * parameter. GetPredicionData projects the state after the step from the previous state without
 * touching the device. S4FCSpecs.AdjustCurrentNotMW is read on every access and decides whether
 * the step works in mA (current) or mW (power).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Thorlabs.WPF.S4FC.Common;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.MessengerArgs;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// A sequence step; its settings are read by Invoke and GetPredicionData, and it can be cloned
    /// for reuse in another position.
    /// </summary>
    public class Step : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Gives access to the current control report (ControlsData), SetReport for writing
        /// setpoints, and GetReport for reading device state.
        /// </summary>
        S4FCDataService _dataService;
        /// <summary>
        /// Kept so that Clone can build a copy wired to the same messenger.
        /// </summary>
        IMessenger _messenger;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region fields


        int _id;
        RampMode _rampMode = RampMode.Time;
        int _time = 5;
        double _currentRate = 10;
        double _powerRate = 10;

        Common.StepTarget _stepTarget;

        /// <summary>
        /// An expression-bodied member, so a change to the spec takes effect on the next read with
        /// no stored copy; true selects current (mA), false selects power (mW).
        /// </summary>
        bool _adjustCurrent => S4FCSpecs.AdjustCurrentNotMW;
        double _current = S4FCSpecs.CurrentRange.Min;
        double _power = S4FCSpecs.PowerRange.Min;
        double _temperature = 20;

        Range<double> _temperatureRange => S4FCSpecs.TemperatureRange;
        Range<double> _powerRange => S4FCSpecs.PowerRange;
        Range<double> _currentRange => S4FCSpecs.CurrentRange;

        int _minTemperatureStableTime => S4FCSpecs.MinTemperatureStableTime;
        int stepInterval => (int)S4FCSpecs.SequenceStepInterval;

        /// <summary>
        /// Routes to _current or _power according to _adjustCurrent. The setter clamps to that
        /// quantity's range, so a value above Max is stored as Max, and it raises no change
        /// notification; callers such as TargetValue raise their own.
        /// </summary>
        double _ldOutput
        {
            get
            {
                if (_adjustCurrent)
                {
                    return _current;
                }
                else
                {
                    return _power;
                }
            }
            set
            {
                if (_adjustCurrent)
                {
                    if (value > _currentRange.Max)
                    {
                        value = _currentRange.Max;
                    }
                    else if (value < _currentRange.Min)
                    {
                        value = _currentRange.Min;
                    }

                    if (value == _current)
                    {
                        return;
                    }

                    _current = value;
                }
                else
                {
                    if (value > _powerRange.Max)
                    {
                        value = _powerRange.Max;
                    }
                    else if (value < _powerRange.Min)
                    {
                        value = _powerRange.Min;
                    }

                    if (value == _power)
                    {
                        return;
                    }

                    _power = value;
                }
            }
        }

        /// <summary>
        /// The ramp rate in units per second for whichever quantity is adjusted; used by Invoke and
        /// GetPredicionData in LaserOutput ramp mode.
        /// </summary>
        double _ldOutputRate
        {
            get
            {
                if (_adjustCurrent)
                {
                    return _currentRate;
                }
                else
                {
                    return _powerRate;
                }
            }
        }

        /// <summary>
        /// The value the step drives toward. A Wait step reads as 0, and writing to a Wait step
        /// does nothing.
        /// </summary>
        double _targetValue
        {
            get
            {
                if (_stepTarget == Common.StepTarget.LaserOutput)
                {
                    return _ldOutput;
                }
                else if (_stepTarget == Common.StepTarget.Temperature)
                {
                    return _temperature;
                }

                return 0;
            }
            set
            {
                if (_stepTarget == Common.StepTarget.LaserOutput)
                {
                    _ldOutput = value;
                }
                else if (_stepTarget == Common.StepTarget.Temperature)
                {
                    // The equality test runs on the raw value before clamping, so an out-of-range
                    // value always reaches the clamp branches below.
                    if (value == _temperature)
                    {
                        return;
                    }

                    if (value > _temperatureRange.Max)
                    {
                        _temperature = _temperatureRange.Max;
                    }
                    else if (value < _temperatureRange.Min)
                    {
                        _temperature = _temperatureRange.Min;
                    }
                    else
                    {
                        _temperature = value;
                    }
                }
            }
        }

        #endregion

        #region  Constructors

        /// <summary>
        /// Registers with this instance as recipient, so every Step and every clone keeps its own
        /// ApplySettingsArgs subscription.
        /// </summary>
        public Step(S4FCDataService dataService, IMessenger messenger)
        {
            _dataService = dataService;
            _messenger = messenger;

            messenger.Register<ApplySettingsArgs>(this, OnApplySettings);
        }

        /// <summary>
        /// Units and displayed values depend on AdjustCurrentNotMW, which may differ after settings
        /// are applied, so bound views are told to re-read them.
        /// </summary>
        void OnApplySettings(ApplySettingsArgs e)
        {

            RaisePropertyChanged(nameof(TargetValue));
            RaisePropertyChanged(nameof(TargetUnit));

            RaisePropertyChanged(nameof(RampValue));
            RaisePropertyChanged(nameof(RampUnit));
        }


        #endregion

        #region Properties

        public int Id
        {
            get => _id;
            set
            {
                if (value == _id)
                    return;
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// RampValue and RampUnit both depend on the mode, so they are re-raised along with it.
        /// </summary>
        public RampMode RampMode
        {
            get => _rampMode;
            set
            {
                if (value == _rampMode)
                    return;
                _rampMode = value;
                RaisePropertyChanged(nameof(RampMode));
                RaisePropertyChanged(nameof(RampValue));
                RaisePropertyChanged(nameof(RampUnit));
            }
        }

        /// <summary>
        /// Time and Immediately both show _time as whole seconds; LaserOutput shows the rate for
        /// the adjusted quantity with two decimals.
        /// </summary>
        public string RampValue
        {
            get
            {
                if (_rampMode == Common.RampMode.LaserOutput)
                {
                    if (_adjustCurrent)
                    {
                        return _currentRate.ToString("0.00");
                    }
                    else
                    {
                        return _powerRate.ToString("0.00");
                    }
                }
                else if (_rampMode == Common.RampMode.Time)
                {
                    return _time.ToString();
                }
                else if (_rampMode == Common.RampMode.Immediately)
                {
                    return _time.ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (_rampMode == Common.RampMode.LaserOutput)
                {
                    double rampOutput;
                    // Text that does not parse, or a rate that rounds to zero or below (for
                    // example "0.004" rounds to 0), is rejected. Raising the change event makes
                    // the bound view re-read and redisplay the stored rate.
                    if (!double.TryParse(value, out rampOutput) || Math.Round(rampOutput, 2) <= 0)
                    {
                        RaisePropertyChanged(nameof(RampValue));
                        return;
                    }

                    if (_adjustCurrent)
                    {
                        _currentRate = Math.Round(rampOutput, 2);

                    }
                    else
                    {
                        _powerRate = Math.Round(rampOutput, 2);
                    }
                }
                else if (_rampMode == Common.RampMode.Time)
                {
                    // Text that does not parse is ignored without a change notification, so the
                    // view keeps showing the text that was typed.
                    int rampTime;
                    if (!int.TryParse(value, out rampTime))
                    {
                        return;
                    }
                    _time = rampTime;
                }
                else if (_rampMode == Common.RampMode.Immediately)
                {
                    int immediateTime;
                    if (!int.TryParse(value, out immediateTime))
                    {
                        return;
                    }

                    _time = immediateTime;
                }

                RaisePropertyChanged(nameof(RampValue));
            }
        }

        public string RampUnit
        {
            get
            {
                if (_rampMode == Common.RampMode.LaserOutput)
                {
                    if (_adjustCurrent)
                    {
                        return "mA/s";
                    }
                    else
                    {
                        return "mW/s";
                    }
                }
                else if (_rampMode == Common.RampMode.Time)
                {
                    return "s";
                }
                else if (_rampMode == Common.RampMode.Immediately)
                {
                    return "s";
                }
                else
                {
                    return "";
                }

            }
        }

        /// <summary>
        /// Choosing Wait forces the ramp mode to Time by writing the field directly, because Invoke
        /// and GetPredicionData time a Wait step from _time. Every dependent display property is
        /// re-raised, since all of them vary with the target.
        /// </summary>
        public Common.StepTarget StepTarget
        {
            get => _stepTarget;
            set
            {
                if (value == _stepTarget)
                    return;
                _stepTarget = value;

                if (_stepTarget == Common.StepTarget.Wait)
                {
                    _rampMode = RampMode.Time;
                }

                RaisePropertyChanged(nameof(StepTarget));
                RaisePropertyChanged(nameof(TargetValue));
                RaisePropertyChanged(nameof(TargetUnit));
                RaisePropertyChanged(nameof(RampMode));
                RaisePropertyChanged(nameof(RampValue));
                RaisePropertyChanged(nameof(RampUnit));
            }
        }

        /// <summary>
        /// Rounds to two decimals before comparing and storing. It writes _current directly, so it
        /// does not go through the range clamp in _ldOutput.
        /// </summary>
        public double Current
        {
            get => _current;
            set
            {
                if (Math.Round(value, 2) == _current)
                    return;

                _current = Math.Round(value, 2);

                RaisePropertyChanged(nameof(TargetValue));
            }
        }

        public double Power
        {
            get => _power;
            set
            {
                if (Math.Round(value, 2) == _power)
                    return;
                _power = Math.Round(value, 2);

                RaisePropertyChanged(nameof(TargetValue));
            }
        }

        /// <summary>
        /// Stored with one decimal, matching the "0.0" format used by TargetValue.
        /// </summary>
        public double Temperature
        {
            get => _temperature;
            set
            {
                if (Math.Round(value, 1) == _temperature)
                    return;
                _temperature = Math.Round(value, 1);

                RaisePropertyChanged(nameof(TargetValue));
            }
        }

        /// <summary>
        /// A Wait step has no target and shows an empty string and an empty unit.
        /// </summary>
        public string TargetValue
        {
            get
            {
                if (_stepTarget == Common.StepTarget.LaserOutput)
                {
                    if (_adjustCurrent)
                    {
                        return _current.ToString("0.00");
                    }
                    else
                    {
                        return _power.ToString("0.00");
                    }
                }
                else if (_stepTarget == Common.StepTarget.Temperature)
                {
                    return _temperature.ToString("0.0");
                }
                else
                {
                    return "";
                }
            }
            set
            {
                double targetValue;
                // Text that does not parse is ignored silently.
                if (!double.TryParse(value, out targetValue))
                {
                    return;
                }
                // Goes through _targetValue, so the value is clamped. The change event is raised
                // anyway, which makes a clamped entry show the range limit rather than the typed
                // text.
                _targetValue = targetValue;

                RaisePropertyChanged(nameof(TargetValue));
            }
        }

        public string TargetUnit
        {
            get
            {
                if (_stepTarget == Common.StepTarget.LaserOutput)
                {
                    if (_adjustCurrent)
                    {
                        return "mA";
                    }
                    else
                    {
                        return "mW";
                    }
                }
                else if (_stepTarget == Common.StepTarget.Temperature)
                {
                    return "C";
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Blocks until the step is finished. Tick i waits until the stopwatch reaches stepInterval
        /// * i, measured from the start of the step, so sleep overshoot does not add up across
        /// ticks. Cancellation is checked after each tick and surfaces as an Exception with message
        /// "SequenceCancelled". lastLDOutput holds the starting LD output and is updated to this
        /// step's target when the step sets the output.
        /// </summary>
        public void Invoke(ref double lastLDOutput, Action<bool> publishCallBack, CancellationToken token)
        {
            Stopwatch sw = Stopwatch.StartNew();
            double ldOutputStep = 0;

            int interval = 0;
            if (_stepTarget == StepTarget.Wait)
            {
                // Integer division truncates; with _time 5 and a 100 ms interval this gives 50
                // ticks, and each tick only reports through the callback.
                interval = _time * 1000 / stepInterval;
                for (int i = 1; i <= interval; i++)
                {
                    while (sw.ElapsedMilliseconds < stepInterval * i)
                    {
                        Thread.Sleep(1);
                    }

                    if (token.IsCancellationRequested)
                        throw new Exception("SequenceCancelled");

                    publishCallBack?.Invoke(false);
                }
            }
            else if (_stepTarget == StepTarget.Temperature)
            {
                // Cloning the current control report changes only the temperature setpoint and
                // resends every other control value unchanged.
                var newCtrl = _dataService.ControlsData.Clone();
                newCtrl.TEC_SetTemp = (float)_temperature;
                _dataService.SetReport(newCtrl);

                bool isGood = false;
                int times = 1;
                // Polls the reading report once per tick until IsTempGood is true or cancellation
                // is requested; the callback receives true on this path only.
                while (!isGood)
                {
                    while (sw.ElapsedMilliseconds < stepInterval * times)
                    {
                        Thread.Sleep(1);
                    }

                    if (token.IsCancellationRequested)
                        throw new Exception("SequenceCancelled");

                    isGood = _dataService.GetReport<Reading_Data>(1).IsTempGood;

                    publishCallBack?.Invoke(true);
                    times++;
                }
                interval = times - 1;
            }
            else if (_stepTarget == StepTarget.LaserOutput)
            {
                // Writes the target at once, records it as the new last output, then holds for
                // _time seconds while reporting each tick.
                if (_rampMode == RampMode.Immediately)
                {
                    var newCtrl = _dataService.ControlsData.Clone();
                    newCtrl.LD_Output_SetPoint = (float)_targetValue;
                    _dataService.SetReport(newCtrl);

                    lastLDOutput = _ldOutput;

                    interval = _time * 1000 / stepInterval;
                    for (int i = 1; i <= interval; i++)
                    {
                        while (sw.ElapsedMilliseconds < stepInterval * i)
                        {
                            Thread.Sleep(1);
                        }

                        if (token.IsCancellationRequested)
                            throw new Exception("SequenceCancelled");

                        publishCallBack?.Invoke(false);
                    }

                    return;
                }
                else if (_rampMode == RampMode.LaserOutput)
                {
                    // Sets the step's sign from the direction of travel and its size to rate times
                    // tick length; for example, 10 mA/s at 100 ms gives 1 mA per tick, and going
                    // from 0 to 25 mA gives 25 ticks. The tick count is truncated, and the final
                    // write after the loop covers any remainder. If start and target are equal,
                    // the count is 0.
                    ldOutputStep = (_ldOutput > lastLDOutput ? 1 : -1) * _ldOutputRate / 1000 * stepInterval;
                    interval = (int)((_ldOutput - lastLDOutput) / ldOutputStep);
                }
                else if (_rampMode == RampMode.Time)
                {
                    interval = _time * 1000 / stepInterval;
                    // Spreads the change evenly over the ticks; for example, 5 s at 100 ms gives
                    // 50 ticks, so 0 to 25 mA moves 0.5 mA per tick. If _time * 1000 is less than
                    // the interval, the tick count is 0 and the loop is skipped.
                    ldOutputStep = (_ldOutput - lastLDOutput) / interval;
                }

                var newCtrlStep = _dataService.ControlsData.Clone();
                for (int i = 1; i <= interval; i++)
                {
                    // Each setpoint is computed from the start value plus i steps rather than by
                    // adding to the previous setpoint, so float rounding does not build up. The
                    // setpoint is written before the tick's wait.
                    newCtrlStep.LD_Output_SetPoint = (float)(lastLDOutput + ldOutputStep * i);
                    _dataService.SetReport(newCtrlStep);

                    while (sw.ElapsedMilliseconds < stepInterval * i)
                    {
                        Thread.Sleep(1);
                    }
                    if (token.IsCancellationRequested)
                        throw new Exception("SequenceCancelled");

                    publishCallBack?.Invoke(false);

                    // Re-cloned after each tick so that control changes made elsewhere during the
                    // ramp are kept in the next write.
                    newCtrlStep = _dataService.ControlsData.Clone();
                }
                // Lands exactly on the target whatever truncation happened in the tick count.
                newCtrlStep.LD_Output_SetPoint = (float)_targetValue;
                _dataService.SetReport(newCtrlStep);

                lastLDOutput = _ldOutput;
            }
        }

        /// <summary>
        /// Returns the projected state at the end of the step, plus a second point when an
        /// Immediately step holds its output. Only the time and the adjusted quantity change; other
        /// values are carried over from lastData.
        /// </summary>
        public List<StateData> GetPredicionData(StateData lastData)
        {
            var time = lastData.Time;
            var temperature = lastData.Temperature;
            var current = lastData.Current;
            var power = lastData.Power;

            var ldOutput = _adjustCurrent ? lastData.Current : lastData.Power;

            if (_stepTarget == Common.StepTarget.Wait)
            {
                time += TimeSpan.FromSeconds(_time);
            }
            else if (_stepTarget == Common.StepTarget.Temperature)
            {
                // A temperature step has no known duration, so MinTemperatureStableTime
                // milliseconds is added as the projected settling time.
                time += TimeSpan.FromMilliseconds(_minTemperatureStableTime);
                temperature = _temperature;
            }
            else if (_stepTarget == Common.StepTarget.LaserOutput)
            {
                if (_rampMode == RampMode.LaserOutput)
                {
                    // Duration is distance divided by rate; for example, 0 to 25 mA at 10 mA/s
                    // gives 2500 ms. Immediately adds no time here, because the jump is instant.
                    var ts = TimeSpan.FromMilliseconds((int)(Math.Abs(_ldOutput - ldOutput) / _ldOutputRate * 1000));
                    time += ts;
                }
                else if (_rampMode == RampMode.Time)
                {
                    var ts = TimeSpan.FromSeconds(_time);
                    time += ts;
                }
                if (_adjustCurrent)
                {
                    current = _current;
                }
                else
                {
                    power = _power;
                }
            }

            var stateDataList = new List<StateData>();
            stateDataList.Add(new StateData(time, temperature, current, power));

            if (_stepTarget == Common.StepTarget.LaserOutput && _rampMode == RampMode.Immediately)
            {
                // The hold period of an Immediately step appears as a second point _time seconds
                // later, with the same values.
                stateDataList.Add(new StateData(time + TimeSpan.FromSeconds(_time), temperature, current, power));
            }

            return stateDataList;
        }

        /// <summary>
        /// Copies every setting but resets the id to 0. The copy shares the same data service and
        /// messenger, and its constructor registers its own ApplySettingsArgs handler.
        /// </summary>
        public object Clone()
        {
            return new Step(_dataService, _messenger)
            {
                _id = 0,
                _rampMode = this._rampMode,
                _time = this._time,
                _currentRate = this._currentRate,
                _powerRate = this._powerRate,
                _stepTarget = this._stepTarget,
                _current = this._current,
                _power = this._power,
                _temperature = this._temperature,
            };
        }

        #endregion
    }
}
