/*
 * Describes one step of a sequence (wait, go to a target temperature, or change the current) and
 * can either run it against the data service or predict its effect on a time, temperature and
 * current curve. The UI edits the step through the string properties RampValue and TargetValue.
 * These parse the input into typed fields, and the meaning of those fields depends on StepTarget
 * and RampMode. Invoke runs on the caller's thread and paces itself in ticks of the spec's step
 * interval, invoking the callback after each tick. It hands the current it reached back through
 * lastCurrent, so the next current step ramps from that value. GetPredicionData chains from the
 * previous StateData in the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Thorlabs.WPF.S5FC.Common;
using Thorlabs.WPF.S5FC.DataServices;

namespace Thorlabs.WPF.S5FC.Model
{
    public class Step : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Limits are read from S5FCSpecs on every access, and the target setter clamps values into
        /// these ranges.
        /// </summary>
        private Range<double> _temperatureRange => S5FCSpecs.TemperatureRange;
        private Range<double> _currentRange => S5FCSpecs.CurrentRange;

        /// <summary>
        /// Used only by the prediction, as the assumed duration of a temperature step in
        /// milliseconds.
        /// </summary>
        private int _minTemperatureStableTime => S5FCSpecs.MinTemperatureStableTime;
        /// <summary>
        /// Tick length in milliseconds, truncated to int; every loop in Invoke paces against
        /// multiples of it.
        /// </summary>
        private int stepInterval => (int)S5FCSpecs.SequenceStepInterval;

        private S5FCDataService _dataService;

        private int _id;
        public int Id
        {
            get { return _id; }
            set
            {
                if (value == _id)
                {
                    return;
                }
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        // Ramp
        private RampMode _rampMode = RampMode.Time;
        public RampMode RampMode
        {
            get { return _rampMode; }
            set
            {
                if (value == _rampMode)
                {
                    return;
                }
                _rampMode = value;
                RaisePropertyChanged(nameof(RampMode));
                RaisePropertyChanged(nameof(RampValue));
                RaisePropertyChanged(nameof(RampUnit));
            }
        }

        /// <summary>
        /// _time is shared by Time and Immediately modes. It is the ramp duration in seconds, or
        /// the hold time after the jump. A Wait step also uses it as its duration.
        /// </summary>
        private int _time = 5;
        private double _currentRate = 10;
        /// <summary>
        /// Ramp text whose meaning follows RampMode; unparsable input is dropped silently, and
        /// setting it raises no change notification.
        /// </summary>
        public string RampValue
        {
            get
            {
                if (_rampMode == RampMode.Rate)
                {
                    return _currentRate.ToString();
                }
                if (_rampMode == RampMode.Time)
                {
                    return _time.ToString();
                }
                if (_rampMode == RampMode.Immediately)
                {
                    return _time.ToString();
                }
                return "";
            }
            set
            {
                if (_rampMode == RampMode.Rate)
                {
                    if (!double.TryParse(value, out double result))
                    {
                        return;
                    }
                    // Rate keeps two decimals, e.g. "12.347" stores 12.35.
                    _currentRate = Math.Round(result, 2);
                }
                else if (_rampMode == RampMode.Time)
                {
                    if (!int.TryParse(value, out int result))
                    {
                        return;
                    }
                    // Values of zero or below are stored as given; Invoke then runs no ticks for
                    // them.
                    _time = result;
                }
                else if (_rampMode == RampMode.Immediately)
                {
                    if (!int.TryParse(value, out int result))
                    {
                        return;
                    }
                    _time = result;
                }
            }
        }

        public string RampUnit
        {
            get
            {
                if (_rampMode == RampMode.Rate)
                {
                    return "mA/s";
                }
                if (_rampMode == RampMode.Time)
                {
                    return "s";
                }
                if (_rampMode == RampMode.Immediately)
                {
                    return "s";
                }
                return "";
            }
        }


        // Target
        private StepTarget _stepTarget;
        /// <summary>
        /// Re-raises the target and ramp properties so that every view bound to them refreshes
        /// together.
        /// </summary>
        public StepTarget StepTarget
        {
            get { return _stepTarget; }
            set
            {
                if (value == _stepTarget)
                {
                    return;
                }
                _stepTarget = value;
                RaisePropertyChanged(nameof(StepTarget));
                RaisePropertyChanged(nameof(TargetValue));
                RaisePropertyChanged(nameof(TargetUnit));
                RaisePropertyChanged(nameof(RampMode));
                RaisePropertyChanged(nameof(RampValue));
                RaisePropertyChanged(nameof(RampUnit));
            }
        }

        private double _current;
        private double _temperature = 20;
        /// <summary>
        /// Edits whichever of _current or _temperature StepTarget selects; _targetValue does the
        /// rounding and clamping, and no change notification is raised.
        /// </summary>
        public string TargetValue
        {
            get { return _targetValue.ToString(); }
            set
            {
                if (!double.TryParse(value, out double res))
                {
                    return;
                }
                _targetValue = res;
            }
        }

        /// <summary>
        /// Reads 0 for a Wait step and ignores writes to it.
        /// </summary>
        private double _targetValue
        {
            get
            {
                if (_stepTarget == StepTarget.Current)
                {
                    return _current;
                }
                else if (_stepTarget == StepTarget.Temperature)
                {
                    return _temperature;
                }
                return 0;
            }
            set
            {
                if (_stepTarget == StepTarget.Current)
                {
                    // Current keeps two decimals; a value that rounds to the stored one is
                    // ignored.
                    if (Math.Round(value, 2) == _current)
                    {
                        return;
                    }
                    // Out-of-range input is clamped to the nearest limit without rounding, e.g. if
                    // the maximum were 100, input 150 stores 100.
                    if (value > _currentRange.Max)
                    {
                        _current = _currentRange.Max;
                        return;
                    }
                    if (value < _currentRange.Min)
                    {
                        _current = _currentRange.Min;
                        return;
                    }
                    _current = Math.Round(value, 2);
                    return;
                }
                else if (_stepTarget == StepTarget.Temperature)
                {
                    // Temperature keeps one decimal, e.g. 25.46 stores 25.5 when it is within
                    // range.
                    if (Math.Round(value, 1) == _temperature)
                    {
                        return;
                    }
                    if (value > _temperatureRange.Max)
                    {
                        _temperature = _temperatureRange.Max;
                        return;
                    }
                    if (value < _temperatureRange.Min)
                    {
                        _temperature = _temperatureRange.Min;
                        return;
                    }
                    _temperature = Math.Round(value, 1);
                    return;
                }
            }
        }

        public string TargetUnit
        {
            get
            {
                if (_stepTarget == StepTarget.Current)
                {
                    return "mA";
                }
                if (_stepTarget == StepTarget.Temperature)
                {
                    return "℃";
                }
                return "";
            }
        }


        /// <summary>
        /// The data service is the device link that Invoke uses, and it is passed on to clones.
        /// </summary>
        public Step(S5FCDataService dataService)
        {
            _dataService = dataService;
        }


        /// <summary>
        /// Main logic
        /// </summary>
        public void Invoke(ref double lastCurrent, Action<bool> publishCallBack, CancellationToken token)
        {
            // One stopwatch times every tick: tick i waits until i × stepInterval ms have elapsed,
            // so sleep and callback time do not add up as drift. Cancellation is checked once per
            // tick and surfaces as an exception with the message SequenceCancelled, which leaves
            // the device at whatever value was last set.
            Stopwatch stopwatch = Stopwatch.StartNew();
            double increment = 0;//Current increment
            int ticks = 0;
            if (_stepTarget == StepTarget.Wait)
            {
                // Integer division, e.g. 5 s with a 100 ms interval gives 50 ticks; any remainder
                // shorter than one interval is dropped.
                ticks = _time * 1000 / stepInterval;
                for (int i = 1; i <= ticks; i++)
                {
                    while (stopwatch.ElapsedMilliseconds < stepInterval * i)
                    {
                        Thread.Sleep(1);
                    }
                    if (token.IsCancellationRequested)
                    {
                        throw new Exception("SequenceCancelled");
                    }
                    publishCallBack?.Invoke(false);
                }
            }
            else if (_stepTarget == StepTarget.Temperature)
            {
                // Waits with no time limit until a single reading lies within 0.1 of the target;
                // the callback receives true on these ticks and false everywhere else.
                _dataService.SetTargetTemperature(_temperature);
                bool reached = false;
                int i = 1;
                while (!reached)
                {
                    while (stopwatch.ElapsedMilliseconds < stepInterval * i)
                    {
                        Thread.Sleep(1);
                    }
                    if (token.IsCancellationRequested)
                    {
                        throw new Exception("SequenceCancelled");
                    }
                    double temperature = _dataService.GetActualTemperature();
                    reached = Math.Abs(temperature - _temperature) < 0.1;
                    publishCallBack?.Invoke(true);
                    i++;
                }

                ticks = i - 1;
            }
            else if (_stepTarget == StepTarget.Current)
            {
                // Immediately jumps to the target, records it as lastCurrent, then holds it for
                // _time seconds.
                if (_rampMode == RampMode.Immediately)
                {
                    _dataService.SetCurrent(_current);
                    lastCurrent = _current;
                    ticks = _time * 1000 / stepInterval;
                    for (int i = 1; i <= ticks; i++)
                    {
                        while (stopwatch.ElapsedMilliseconds < stepInterval * i)
                        {
                            Thread.Sleep(1);
                        }
                        if (token.IsCancellationRequested)
                        {
                            throw new Exception("SequenceCancelled");
                        }
                        publishCallBack?.Invoke(false);
                    }
                    return;
                }

                if (_rampMode == RampMode.Rate)
                {
                    // Rate mode uses the change per tick as the increment, e.g. 10 mA/s at 100 ms
                    // gives ±1 mA. The tick count is truncated, so a ramp from 0 to 5.5 mA runs 5
                    // ticks and the final SetCurrent covers the remainder. An equal start and
                    // target give 0 ticks.
                    int direction = _current > lastCurrent ? 1 : -1;
                    increment = direction * _currentRate / 1000 * stepInterval;
                    ticks = (int)((_current - lastCurrent) / increment);
                }
                else if (_rampMode == RampMode.Time)
                {
                    // Time mode spreads the difference evenly over the ticks, e.g. 0 to 20 mA in 5
                    // s at 100 ms is 50 ticks of 0.4 mA.
                    ticks = _time * 1000 / stepInterval;
                    increment = (_current - lastCurrent) / ticks;
                }
                for (int i = 1; i <= ticks; i++)
                {
                    // Each value is computed from the starting lastCurrent rather than the
                    // previous set, so rounding error does not accumulate across ticks, and it is
                    // set before that tick's wait.
                    _dataService.SetCurrent(lastCurrent + increment * i);
                    while (stopwatch.ElapsedMilliseconds < stepInterval * i)
                    {
                        Thread.Sleep(1);
                    }
                    if (token.IsCancellationRequested)
                    {
                        throw new Exception("SequenceCancelled");
                    }
                    publishCallBack?.Invoke(false);
                }
                // Sets the exact target even when truncation stopped short of it, then passes it
                // to the next step through lastCurrent.
                _dataService.SetCurrent(_current);
                lastCurrent = _current;
            }
        }


        /// <summary>
        /// Predict Data, add time
        /// if rampMode is Immediately, return 2 data
        /// </summary>
        public List<StateData> GetPredicionData(StateData lastData)
        {
            // Returns the point where the step is predicted to end, starting from lastData: time
            // advances by the step's duration and only the targeted quantity changes. An
            // Immediately current step adds no ramp time and returns a second point _time seconds
            // later, so the curve holds the new current for that time.
            TimeSpan time = lastData.Time;
            double temperature = lastData.Temperature;
            double current = lastData.Current;
            if (_stepTarget == StepTarget.Wait)
            {
                time += TimeSpan.FromSeconds(_time);
            }
            else if (_stepTarget == StepTarget.Temperature)
            {
                // Uses the fixed minimum stable time, whereas Invoke waits until the reading
                // settles.
                time += TimeSpan.FromMilliseconds(_minTemperatureStableTime);
                temperature = _temperature;
            }
            else if (_stepTarget == StepTarget.Current)
            {
                if (_rampMode == RampMode.Rate)
                {
                    // Duration is |target − current| / rate in seconds, e.g. 0 to 5 mA at 10 mA/s
                    // gives 500 ms; a rate of zero or below adds no time.
                    time += TimeSpan.FromMilliseconds(_currentRate <= 0 ? 0 : (int)(Math.Abs(_current - current) / _currentRate * 1000));
                }
                else if (_rampMode == RampMode.Time)
                {
                    time += TimeSpan.FromSeconds(_time);
                }
                current = _current;
            }
            List<StateData> datas = new List<StateData>();
            datas.Add(new StateData(time, temperature, current));
            if (_stepTarget == StepTarget.Current && _rampMode == RampMode.Immediately)
            {
                datas.Add(new StateData(time + TimeSpan.FromSeconds(_time), temperature, current));
            }
            return datas;
        }

        public object Clone()
        {
            // Copies every setting and the shared data service, but resets the id to 0 and
            // attaches no PropertyChanged handlers.
            Step step = new Step(_dataService)
            {
                _id = 0,
                _rampMode = this._rampMode,
                _time = this._time,
                _currentRate = this._currentRate,
                _stepTarget = this._stepTarget,
                _current = this._current,
                _temperature = this._temperature,
            };
            return step;
        }







        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only the Id, RampMode and StepTarget setters call this, so changes to RampValue and
        /// TargetValue are announced only through them.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }





    }
}
