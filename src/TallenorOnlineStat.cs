
/// <summary>
/// Describes one online stat: its API name, display name, description, type and numeric range and
/// value. Strings start empty and numbers start at zero. getStat reads the live float for apiName
/// from TallenorStatAndAchievementManager, and log formats the name, description, value and range
/// as one line.
/// </summary>
public class TallenorOnlineStat {
	
	public string apiName;
    public string name;
    public string description;
    public Type type;
	public bool incrementOnly;
	public float value;
	public float minValue;
	public float maxValue;
	public float defaultValue;
	
	
    public TallenorOnlineStat() {
		this.apiName = string.Empty;
		this.name = string.Empty;
		this.description = string.Empty;
		this.value = this.minValue = this.maxValue = this.defaultValue = 0;
	}

	public float getStat(){
		return TallenorStatAndAchievementManager.Instance.getFloatStatWithAPIName(this.apiName);
	}
	
	public virtual string log() {
		return string.Format("apiName: {0} - name: \"{1}\";\tdescription: \"{2}\";\tvalue: {3};\t[{4}-{5}]", this.apiName, this.name, this.description, this.value, this.minValue, this.maxValue);
    }
    
	
	public enum Type {
		INT, FLOAT, AVGRATE
	}
	
	public enum SetBy {
		CLIENT, SERVER
	}
}
