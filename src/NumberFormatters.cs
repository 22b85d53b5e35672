/*
 * Formats a progress value against its target. The base class gives "progress/target", distances
 * convert both values through Converter and add the unit, and the time formatters show target
 * minus progress; for example, progress 30 and target 90 give 60 seconds.
 */
using UnityEngine;

public class DistanceFormatter : ProgressFormatter {
	public override string Format(float progress, float target){
        string p = Converter.MetersToCurrentUnits(progress);
        string t = Converter.MetersToCurrentUnits(target);
        return p + " / " + t + " " + Converter.GetDistanceUnit();
	}
}

public class HourFormatter : ProgressFormatter {

	public override string Format(float progress, float target) {
		float value = target - progress;
		return Converter.SecondsToMmSs (value);
	}
}

public class ProgressFormatter : IProgressFormatter {
	public virtual string Format(float progress, float target){
		return progress +"/" +target ;
	}
}

public class TimeFormatter : ProgressFormatter {
	
	public override string Format(float progress, float target) {
		float value = target - progress;
		return Converter.SecondsToHhMmSs (value);
	}
}
