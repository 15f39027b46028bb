// a line of the race's results
public class SMCMulti_RaceResultEntry
{
}
