using System;

namespace UngodlyGFX
{
    // Value-level change detector for values that something outside may write between our
    // applies: snapshot the last value we wrote, layer our modifier on top of any NEW
    // external value. The epsilon tolerates small round-trip differences in the value.
    internal struct TrimCh
    {
        /// <summary>
        /// _written is compared against the next current value.
        /// </summary>
        float _base, _written;
        bool _has;

        public float Step(float current, float trim, float offset = 0f)
        {
            // The new-value test applies on EVERY call, not just the first - a value written
            // from outside AFTER the first apply is adopted as the new base instead of
            // re-multiplying the already-trimmed value.
            if (!_has || Math.Abs(current - _written) > 0.0001f) { _base = current; _has = true; }
            // Our write is always base times trim plus offset, never current times trim, so
            // repeated calls with an unchanged value stay put: base 60, trim 1.5 gives 90 every time.
            _written = _base * trim + offset;
            return _written;
        }
    }
}
