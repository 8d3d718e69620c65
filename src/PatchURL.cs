using UnityEngine;

public class PatchURL
{
    const string M3_CDN_BASE_URL = "http://dev-cdn.example:9090/HFS_Files";           // (다운로드 받아서 써야함)
    const string ORIGIN_CDN_BASE_URL = "http://origin-cdn.example/thelast";                 // 일반(다운로드 받아서 써야함)
	const string CHINA_CDN_BASE_URL = "http://203.0.113.43/Build_Files";           // 일반(다운로드 받아서 써야함)

    const string CHINA_CDN_BT_1_BASE_URL = "http://cdn-patch1.example";
    const string CHINA_CDN_BT_2_BASE_URL = "http://cdn-patch2.example";
	const string CHINA_CDN_BT_3_BASE_URL = "http://cdn-patch3.example";

    /// <summary>
    /// Folder names are appended to a base URL as the next path segment.
    /// </summary>
    public const string RELEASE_FOLDER_DEV              = "dev";            // 개발
    public const string RELEASE_FOLDER_DEV_INQA           = "dev_inqa";       // 개발용 인하우스 QA
    public const string RELEASE_FOLDER_DEV_QA               = "dev_qa";         // 개발용 QA
    public const string RELEASE_FOLDER_ALPHA            = "alpha";          // 알파    
    public const string RELEASE_FOLDER_ALPHA_INQA       = "alpha_inqa";   // 알파용 인하우스 QA
    public const string RELEASE_FOLDER_BETA             = "beta";           // 베타
    public const string RELEASE_FOLDER_BETA_INQA        = "beta_inqa";   // 베타용 인하우스 QA
    public const string RELEASE_FOLDER_BETA_QA           = "beta_qa";        // 베타용 QA
    public const string RELEASE_FOLDER_REAL             = "real";           // 리얼
    public const string RELEASE_FOLDER_REAL_QA          = "real_qa";        // 리얼용 QA
    public const string RELEASE_FOLDER_DEV_CN      = "dev_cn";         // 중국 서버 개발용
    public const string RELEASE_FOLDER_REAL_CN      = "real_cn";        // 중국 서버 출시용
    public const string RELEASE_FOLDER_REAL_CN_BT_1 = "bt1";            // 중국 버거란군
    public const string RELEASE_FOLDER_REAL_CN_BT_2 = "bt2";            // 중국 버거란군
	public const string RELEASE_FOLDER_REAL_CN_BT_3 = "bt3";            // 중국 버거란군
    public const string RELEASE_FOLDER_UNKNOWN     = "unknown";        // 릴리즈 되지 않음

    public const string RELEASE_MOVIE_FOLDER         = "movies";

	// China Burger Rebellion 3
		public const string baseUrl = CHINA_CDN_BT_3_BASE_URL;
		/// <summary>
		/// These two constants choose the active target. Change them together to build for another
		/// CDN and folder.
		/// </summary>
		public const string releaseFolderName = RELEASE_FOLDER_REAL_CN_BT_3;
		
		/// <summary>
		/// Built at compile time and ending in '/', so a file name such as PATCH_LIST_FILENAME can
		/// be appended directly.
		/// </summary>
		public const string downloadUrl = baseUrl + "/" + releaseFolderName + "/";
		/// <summary>
		/// Movies always come from the origin CDN's movies folder, whatever baseUrl is set to.
		/// </summary>
		public const string DownloadMovieURL = ORIGIN_CDN_BASE_URL + "/" + RELEASE_MOVIE_FOLDER + "/";

}
