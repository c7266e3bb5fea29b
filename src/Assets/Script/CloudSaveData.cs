/// <summary>
/// Plain holder for one user's cloud save: id, job, gold, honor, dia, rc and the current and
/// maximum stage, set field by field or all at once.
/// </summary>
public class CloudSaveData
{
    public string userId;
    public string job;
    public int gold;
    public int honor;
    public int dia;
    public int rc;
    public int currentStage;
    public int maxStage;

    public CloudSaveData() { }
    public CloudSaveData(string userId, string job, int gold, int honor, int dia, int rc, int currentStage, int maxStage)
    {
        this.userId = userId;
        this.job = job;
        this.gold = gold;
        this.honor = honor;
        this.dia = dia;
        this.rc = rc;
        this.currentStage = currentStage;
        this.maxStage = maxStage;
    }
}
