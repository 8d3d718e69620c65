/// <summary>
/// Holds one hero community comment entry as plain public fields: the comment and its ids, the
/// writer's nickname and level, the recommendation count and per-viewer flags.
/// </summary>
public class AssessmentData
{
	public	ulong	communityUid = 0;
	public	string	nickname;
	public	int		level = 0;
	public	bool	best_comment = false;			//본인이 쓴 글.
	public	bool	recommanded = false;			//공감했는지..
	public	bool	visibility = false;				//감정공개
	public	int		bundleId = 0;					//아이템이름.
	public	string	comments;
	public	int		recommandCount = 0;
	public	bool	written = false;				//글을 쓴적이 있는지..
	public	ulong	writterUid = 0;					//글을 쓴 사람.

	public AssessmentData()
	{
			
	}
	
	/// <summary>
	/// Assigns all eleven fields in parameter order, with no checks.
	/// </summary>
	public void InitData(ulong _uid, string _nickname, int _nlevel,bool _bestComment, bool _recommanded, bool _isVisibility,int _bundleid,string  _comments,int _recommandCount,bool _written, ulong _wrtteruid)
	{
		this.communityUid = _uid;
		this.nickname = _nickname;
		this.level = _nlevel;
		this.best_comment = _bestComment;
		this.recommanded = _recommanded;
		this.visibility = _isVisibility;
		this.bundleId = _bundleid;
		this.comments = _comments;
		this.recommandCount = _recommandCount;
		this.written = _written;
		this.writterUid = _wrtteruid;
    }
}
