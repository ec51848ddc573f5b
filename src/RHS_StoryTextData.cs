/*
 * Holds the game's story dialogue as ordered lists of text lines: one static ArrayList per stage
 * part, one for the ending, and a Hashtable that maps each stage key from RHS_GlobalProcess to its
 * list. InitStoryText is the entry point. It reads the language setting, has either the Chinese or
 * the English routine refill every list, then rebuilds the map. Both routines write into the same
 * list objects, so only one language is loaded at a time and a later call replaces the earlier
 * text. Everything is static, so the data is shared by all callers and no instance of the
 * component is needed to read it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from MonoBehaviour but declares only static members. The component carries no
/// per-instance state, and all the text is reached through the class name.
/// </summary>
public class RHS_StoryTextData : MonoBehaviour {
    /// <summary>
    /// Keyed by the stage values of RHS_GlobalProcess. Each value is a reference to one of the
    /// lists below, not a copy, so refilling a list changes what a lookup returns without touching
    /// the map. It is empty until InitStoryText runs. Hashtable returns object, so a caller must
    /// cast a lookup to ArrayList and each item to string.
    /// </summary>
    public static Hashtable g_StoryMap = new Hashtable();
	
	/// <summary>
	/// Each list holds one stage part's lines in display order, with index 0 shown first. Despite
	/// the _CN suffix, the English routine fills these same lists, so their content follows
	/// whichever language was loaded last. The Chinese and English routines add the same number of
	/// lines to each list, so an index means the same line in either language.
	/// </summary>
	public static ArrayList g_Stage1_1_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage1_2_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage1_3_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage1_4_StoryText_CN = new ArrayList();
	
	/// <summary>
	/// Stage 2 lists. Stages 1 to 4 each have four parts, so four lists and four map entries
	/// apiece.
	/// </summary>
	public static ArrayList g_Stage2_1_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage2_2_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage2_3_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage2_4_StoryText_CN = new ArrayList();
	
	/// <summary>
	/// Stage 3 lists, filled and mapped in the same way as the others.
	/// </summary>
	public static ArrayList g_Stage3_1_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage3_2_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage3_3_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage3_4_StoryText_CN = new ArrayList();
	
	/// <summary>
	/// Stage 4 lists. The last of the four-part stages.
	/// </summary>
	public static ArrayList g_Stage4_1_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage4_2_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage4_3_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage4_4_StoryText_CN = new ArrayList();
	
	/// <summary>
	/// Stage 5 has only two parts, so it has only two lists and two map entries.
	/// </summary>
	public static ArrayList g_Stage5_1_StoryText_CN = new ArrayList();
    public static ArrayList g_Stage5_2_StoryText_CN = new ArrayList();
	
	/// <summary>
	/// The ending dialogue has its own list. It is stored under RHS_GlobalProcess.StageEnding
	/// rather than under a numbered stage key.
	/// </summary>
	public static ArrayList g_StageEND_StoryText_CN = new ArrayList();
	
	/// <summary>
	/// Must run before any lookup in g_StoryMap, and again after the language setting changes,
	/// because the lists are only filled here or by direct calls to the two language routines. It
	/// can be repeated, because each list is cleared before it is filled, so lines are never
	/// appended twice.
	/// </summary>
	public static void InitStoryText() //Initiate Story Text
	{
		// Only the value 1 selects Chinese. Every other value, including 0 or an unknown code,
		// falls through to the English branch.
		if(RHS_GlobalProcess.g_Language == 1)// Chinese
		{
			// Fills all nineteen lists with Chinese lines before the map is rebuilt. The map then
			// points at them.
			InitStoryText_CN();
		}
		else
		{
			// Example: with g_Language set to 2, this branch runs, and g_Stage1_1_StoryText_CN[0]
			// ends up as the English opening line, not the Chinese one.
			InitStoryText_EN();
		}
		
		// Initiate map
		g_StoryMap.Clear();
		
		// The Clear above drops any entry under a key that is not reassigned here. Each assignment
		// below then ties one stage key to its list. Assigning through the Hashtable indexer
		// replaces an existing entry with the same key instead of throwing, as Add would, so
		// rebuilding on every call is harmless.
		g_StoryMap[RHS_GlobalProcess.Stage1_1] = g_Stage1_1_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage1_2] = g_Stage1_2_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage1_3] = g_Stage1_3_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage1_4] = g_Stage1_4_StoryText_CN;
		
		// Stage 2 keys map to the four stage 2 lists in part order.
		g_StoryMap[RHS_GlobalProcess.Stage2_1] = g_Stage2_1_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage2_2] = g_Stage2_2_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage2_3] = g_Stage2_3_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage2_4] = g_Stage2_4_StoryText_CN;
		
		// Stage 3 keys, same pattern.
		g_StoryMap[RHS_GlobalProcess.Stage3_1] = g_Stage3_1_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage3_2] = g_Stage3_2_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage3_3] = g_Stage3_3_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage3_4] = g_Stage3_4_StoryText_CN;
		
		// Stage 4 keys, same pattern.
		g_StoryMap[RHS_GlobalProcess.Stage4_1] = g_Stage4_1_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage4_2] = g_Stage4_2_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage4_3] = g_Stage4_3_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage4_4] = g_Stage4_4_StoryText_CN;
		
		// Only Stage5_1 and Stage5_2 are mapped for stage 5, matching its two lists.
		g_StoryMap[RHS_GlobalProcess.Stage5_1] = g_Stage5_1_StoryText_CN;
    	g_StoryMap[RHS_GlobalProcess.Stage5_2] = g_Stage5_2_StoryText_CN;
		
		// The ending list is mapped last, under StageEnding. Example: after a run with Chinese
		// selected, g_StoryMap[RHS_GlobalProcess.StageEnding] yields a list of 11 strings, indices
		// 0 to 10.
		g_StoryMap[RHS_GlobalProcess.StageEnding] = g_StageEND_StoryText_CN;
	}
	
	/// <summary>
	/// Fills every list with Chinese lines. It is public and can be called on its own. Because the
	/// map holds references to these same lists, a direct call switches the text without a map
	/// rebuild. On a first run, however, the map stays empty unless InitStoryText is used. The
	/// order of the Add calls fixes the index each line gets.
	/// </summary>
	public static void InitStoryText_CN() //Chinese
	{
		// Stage1_1 story
		g_Stage1_1_StoryText_CN.Clear();
		// The Clear just above empties the list first. Without it, a second call would append a
		// second copy, and indices 7 onward would repeat the dialogue. This list ends with seven
		// lines, indices 0 to 6.
		g_Stage1_1_StoryText_CN.Add("这么乱的停车场,餐厅怎么可能会生意好呢?我来帮忙处理一下,说不定有这样一个机会我就可以进入企业了!"); //0
		g_Stage1_1_StoryText_CN.Add("喂!年青人!你在干嘛?停车子要排队,想插队的话,就别想进餐厅吃饭了!"); //1
		g_Stage1_1_StoryText_CN.Add("你好~~老伯伯.我不是要插队,我是要来帮你的!车子这么多,你停这么慢,你不怕惹恼客户吗?"); //2
		g_Stage1_1_StoryText_CN.Add("老伯伯?我是企业的查尔斯!你这年青人这么没礼貌,要帮忙的话就别多嘴,我等会再和你算账!"); //3
		g_Stage1_1_StoryText_CN.Add("(哇~~原来他就是大名鼎鼎的查尔斯...还不认识就先得罪了...)查尔斯先生,没问题!若我帮的了你,让我当泊车小弟好吗?"); //4
		g_Stage1_1_StoryText_CN.Add("这得看你的能力~看你怎样能帮的了我!"); //5
		g_Stage1_1_StoryText_CN.Add("一言为定,靠我吧!"); // 6
		
		// Stage1_2 story
		g_Stage1_2_StoryText_CN.Clear();
		// Five lines, 0 to 4. Clearing each list right before filling it keeps the count exact
		// however many times this routine runs.
		g_Stage1_2_StoryText_CN.Add("查尔斯先生早!今天餐厅的生意还是很好.不过请放心,有我在,停车场不会再塞成一团!"); //0
		g_Stage1_2_StoryText_CN.Add("喂!年青人!别太自满,今天是假日.和平日的人潮是不一样.万一你搞砸了,我可饶不了你!"); //1
		g_Stage1_2_StoryText_CN.Add("放心!我是很自信,但同时我也很认真呀!"); //2
		g_Stage1_2_StoryText_CN.Add("那就好~~就看你表现了."); //3
		g_Stage1_2_StoryText_CN.Add("好的!查尔斯先生去忙你的吧!其他的事情交给我好了."); //4
		
		// Stage1_3 story
		g_Stage1_3_StoryText_CN.Clear();
		// Five lines, 0 to 4. Index 0 is a single short call, so a caller cannot assume each entry
		// is a full sentence.
		g_Stage1_3_StoryText_CN.Add("帕克!"); //0
		g_Stage1_3_StoryText_CN.Add("是!查尔斯先生.有什么吩咐?"); //1
		g_Stage1_3_StoryText_CN.Add("今天是餐厅的折扣日~~上门的客人会比平常更多!"); //2
		g_Stage1_3_StoryText_CN.Add("好的!查尔斯先生去忙你的吧!其他的事交给我."); //3
		g_Stage1_3_StoryText_CN.Add("那就好~就看你表现了."); //4
		
		// Stage1_4 story
		g_Stage1_4_StoryText_CN.Clear();
		// Eight lines, 0 to 7.
		g_Stage1_4_StoryText_CN.Add("帕克!我和你说~~"); // 0
		g_Stage1_4_StoryText_CN.Add("是!查尔斯先生.有什么吩咐?"); // 1
		g_Stage1_4_StoryText_CN.Add("因为你的帮忙,餐厅的生意大大的成长.平八先生很开心,他要我去管理他旗下的旅店."); // 2
		g_Stage1_4_StoryText_CN.Add("哇~~那太好了.恭喜你呀!"); // 3
		g_Stage1_4_StoryText_CN.Add("别这么说~~这都是因为你的帮忙.所以我希望你和我一起过去.你不是希望认识平八先生吗?在旅馆有机会见到他哦!"); // 4
		g_Stage1_4_StoryText_CN.Add("真的吗?太谢谢你了!我一定会好好的帮你!争取平八先生的认同!"); // 5
		g_Stage1_4_StoryText_CN.Add("好!很有自信!不过别开心过头啦!今天工作也是艰难的,好好的面对吧!搞砸了我一样不会饶了你!"); // 6
		g_Stage1_4_StoryText_CN.Add("是!查尔斯先生."); // 7
		
		// Stage2_1 story
		g_Stage2_1_StoryText_CN.Clear();
		// Eleven lines, 0 to 10. Together with the ending, this is the longest list.
		g_Stage2_1_StoryText_CN.Add("帕克!到了卡尔企业下的百货公司工作有什么感觉?"); // 0
		g_Stage2_1_StoryText_CN.Add("不愧是卡尔企业,这么豪华,气派."); // 1
		g_Stage2_1_StoryText_CN.Add("别光是赞叹~~百货公司和餐厅不一样,来的车子也都比较高级.像你这样冲来冲去的,小心把车子给弄坏了!搞砸了我可是饶不了你!"); // 2
		g_Stage2_1_StoryText_CN.Add("咳!查尔斯."); // 3
		g_Stage2_1_StoryText_CN.Add("是!平八先生您您..您好!"); // 4
		g_Stage2_1_StoryText_CN.Add("为何这么紧张?这么不沈稳,我怎么把百货公司的经营交给你呢?"); // 5
		g_Stage2_1_StoryText_CN.Add("是..是..的平八先生."); // 6
		g_Stage2_1_StoryText_CN.Add("别紧张了!搞砸了我可饶不了你!"); // 7
		g_Stage2_1_StoryText_CN.Add("是..是!"); // 8
		g_Stage2_1_StoryText_CN.Add("哈哈~~原来查尔斯先生平常和我讲的话,是这么来的..."); // 9
		g_Stage2_1_StoryText_CN.Add("别废话!开工了!"); // 10
		
		// Stage2_2 story
		g_Stage2_2_StoryText_CN.Clear();
		// Five lines, 0 to 4.
		g_Stage2_2_StoryText_CN.Add("帕克!想不到你还真有一套,这么繁忙的工作你也可以轻松面对."); // 0
		g_Stage2_2_StoryText_CN.Add("查尔斯先生,过奖了.都是和你学习的,我会继续努力!"); // 1
		g_Stage2_2_StoryText_CN.Add("咳~~好.年青人这样子就对!"); // 2
		g_Stage2_2_StoryText_CN.Add("加油!卡尔企业,冲呀!"); // 3
		g_Stage2_2_StoryText_CN.Add("冲呀!"); // 4
		
		// Stage2_3 story
		g_Stage2_3_StoryText_CN.Clear();
		// Eight lines, 0 to 7. Index 4 is only an ellipsis, a silent beat that still takes a slot
		// and so sets the index of every later line.
		g_Stage2_3_StoryText_CN.Add("小查~~好久不见!"); // 0
		g_Stage2_3_StoryText_CN.Add("久美子,好久不见还是这么美丽动人~~"); // 1
		g_Stage2_3_StoryText_CN.Add("哈哈~~平八先生要我來见习一下百货公司的经营，希望对我夜店和俱乐部的管理会有帮助."); // 2
		g_Stage2_3_StoryText_CN.Add("哎?这个帅哥是谁?开车技术这么好~~难道这就是你经营百货公司的秘诀?"); // 3
		g_Stage2_3_StoryText_CN.Add("......"); // 4
		g_Stage2_3_StoryText_CN.Add("久美子小姐好~~我是帕克.是来协助查尔斯先生的!"); // 5
		g_Stage2_3_StoryText_CN.Add("是呀!这小伙子帮了大忙.帕克,露一手给久美子小姐看看!"); // 6
		g_Stage2_3_StoryText_CN.Add("没问题!"); // 7
		
		// Stage2_4 story
		g_Stage2_4_StoryText_CN.Clear();
		// Eight lines, 0 to 7. Index 5 is again an ellipsis-only entry.
		g_Stage2_4_StoryText_CN.Add("小查,我很欣赏帕克.可以借用这人到我经营的公司吗?"); // 0
		g_Stage2_4_StoryText_CN.Add("厄...这要平八先生同意才行.麻生平八先生也很欣赏这家伙."); // 1
		g_Stage2_4_StoryText_CN.Add("哎呀~~小查别这样嘛.只要你答应了,我就去和平八先生撒撒娇,他一定会答应的."); // 2
		g_Stage2_4_StoryText_CN.Add("厄...我没意见...但你总得尊重一下帕克的意见吧?"); // 3
		g_Stage2_4_StoryText_CN.Add("我没问题呀!"); // 4
		g_Stage2_4_StoryText_CN.Add("......"); // 5
		g_Stage2_4_StoryText_CN.Add("哇~~~帕克你真好!若你帮的了我,我一定会好好报答你的!"); // 6
		g_Stage2_4_StoryText_CN.Add("帕克这家伙,有异性没人性!"); // 7
		
		// Stage3_1 story
		g_Stage3_1_StoryText_CN.Clear();
		// Six lines, 0 to 5. Some entries are whole lines in parentheses, stored as ordinary
		// strings like any other.
		g_Stage3_1_StoryText_CN.Add("帕克!快来看看我的夜店,赞不赞?"); // 0
		g_Stage3_1_StoryText_CN.Add("很赞~~很赞~~(其实久美子小姐更赞)."); // 1
		g_Stage3_1_StoryText_CN.Add("帕克?在想什么?别发呆哦~~客人快要上门了.我们的客人开的都是高级车,你得小心注意哦!"); // 2
		g_Stage3_1_StoryText_CN.Add("好的久美子小姐,我一定会小心注意的!"); // 3
		g_Stage3_1_StoryText_CN.Add("恩~~那就好.我最喜欢认真的男人了~~~你好好的工作说不定我会爱上你哦?"); // 4
		g_Stage3_1_StoryText_CN.Add("(Wow~~你还没爱上我之前,我就已经爱上你了.)"); // 5
		
		// Stage3_2 story
		g_Stage3_2_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage3_2_StoryText_CN.Add("帕克!你好帅哦!昨晚多亏了你,不然我还真不知道该如何呢~~"); // 0
		g_Stage3_2_StoryText_CN.Add("久美子小姐别客气~~这都是我应该做的."); // 1
		g_Stage3_2_StoryText_CN.Add("帕克,别这么认真~~人家是在和你撒娇啦!"); // 2
		g_Stage3_2_StoryText_CN.Add("厄~~哦~~好.(看来久美子小姐真的对我有一些好感了.)"); // 3
		g_Stage3_2_StoryText_CN.Add("恩,好啦~~那我去招呼客人了~~这里就交给你!若情况好的话,下班之后到我家吃消夜吧!"); // 4
		g_Stage3_2_StoryText_CN.Add("好!(肉食女果然不一样,不过我喜欢!)"); // 5
		
		// Stage3_3 story
		g_Stage3_3_StoryText_CN.Clear();
		// Seven lines, 0 to 6.
		g_Stage3_3_StoryText_CN.Add("小帕克!今天有重要的事!"); // 0
		g_Stage3_3_StoryText_CN.Add("恩?久美子什么事?"); // 1
		g_Stage3_3_StoryText_CN.Add("今天爸爸要带他的朋友到我们这来.麻生平八先生的朋友全是重要人物,开的车子也都很高级.要好好的款待!"); // 2
		g_Stage3_3_StoryText_CN.Add("好的!什么挑战我都不怕!"); // 3
		g_Stage3_3_StoryText_CN.Add("好有男人味~~~我越来越喜欢你了~~"); // 4
		g_Stage3_3_StoryText_CN.Add("我什么都不怕...只怕平八先生..."); // 5
		g_Stage3_3_StoryText_CN.Add("看来我话说的太早了..."); // 6
		
		// Stage3_4 story
		g_Stage3_4_StoryText_CN.Clear();
		// Nine lines, 0 to 8. The last one is an ellipsis-only entry.
		g_Stage3_4_StoryText_CN.Add("帕克,进到卡尔企业也有一段时间了,还习惯吗?"); // 0
		g_Stage3_4_StoryText_CN.Add("麻生平八先生!很习惯,很高兴能和你说话!"); // 1
		g_Stage3_4_StoryText_CN.Add("恩~~很好.看来久美子这边也上轨道了.来当我的帮手吧~~不过在这之前,我希望你到我的私人俱乐部再历练一下!"); // 2
		g_Stage3_4_StoryText_CN.Add("是的!平八先生!谢谢平八先生的赏识!"); // 3
		g_Stage3_4_StoryText_CN.Add("麻生平八先生~~~可是我..."); // 4
		g_Stage3_4_StoryText_CN.Add("呵~~久美子,我知道你很喜爱帕克,和我的喜爱不一样,不过,我真的需要他,至于你对他怎么样,我没有意见哦~~"); // 5
		g_Stage3_4_StoryText_CN.Add("爸爸~~人家是女孩子.你这么直接讲,人家会害羞啦!"); // 6
		g_Stage3_4_StoryText_CN.Add("哈哈哈!"); // 7
		g_Stage3_4_StoryText_CN.Add("......"); // 8
		
		// Stage4_1 story
		g_Stage4_1_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage4_1_StoryText_CN.Add("帕克,饭店和你先前所经历的很不一样.来的人全是我的好朋友和生意上的伙伴,你可别怠慢了.搞砸了,我可饶不了你!"); // 0
		g_Stage4_1_StoryText_CN.Add("好的,麻生平八先生(哇~~我人生当中第一次感到紧张.)"); // 1
		g_Stage4_1_StoryText_CN.Add("你可别紧张,我最讨厌容易紧张的人了.做好你自己,别学查尔斯!"); // 2
		g_Stage4_1_StoryText_CN.Add("好的,麻生平八先生.您去忙您的吧,接下来的都交给我!"); // 3
		g_Stage4_1_StoryText_CN.Add("恩~~很好.交给你了."); // 4
		g_Stage4_1_StoryText_CN.Add("(吓死人了...想不到麻生平八先生也有亲和的一面.)"); // 5
		
		// Stage4_2 story
		g_Stage4_2_StoryText_CN.Clear();
		// Nine lines, 0 to 8. Index 3 is punctuation only.
		g_Stage4_2_StoryText_CN.Add("帕克,好久不见了!"); // 0
		g_Stage4_2_StoryText_CN.Add("查尔斯先生,你怎么会在这呢?"); // 1
		g_Stage4_2_StoryText_CN.Add("平八先生出国去了,特别要我转告你,他计划要你来接管他的这个饭店."); // 2
		g_Stage4_2_StoryText_CN.Add("!!!"); // 3
		g_Stage4_2_StoryText_CN.Add("是呀~~以后就换我叫你帕克先生了..."); // 4
		g_Stage4_2_StoryText_CN.Add("查尔斯先生,别这样说.大家都是麻生平八企业的一员,互相尊重就很好!"); // 5
		g_Stage4_2_StoryText_CN.Add("你这家伙别和我装客气!连我最爱的久美子小姐也把走了~~你还装!"); // 6
		g_Stage4_2_StoryText_CN.Add("...哈哈!"); // 7
		g_Stage4_2_StoryText_CN.Add("别得意!搞砸了,平八先生可饶不了你!"); // 8
		
		// Stage4_3 story
		g_Stage4_3_StoryText_CN.Clear();
		// Ten lines, 0 to 9.
		g_Stage4_3_StoryText_CN.Add("小帕帕!我好想你!"); // 0
		g_Stage4_3_StoryText_CN.Add("久美子!我也好想你."); // 1
		g_Stage4_3_StoryText_CN.Add("两个人是故意甜蜜给我看的吗?"); // 2
		g_Stage4_3_StoryText_CN.Add("厄~~查尔斯,无意冒犯..."); // 3
		g_Stage4_3_StoryText_CN.Add("哼..."); // 4
		g_Stage4_3_StoryText_CN.Add("帕帕我是来和你报信的.平八先生说他今天会混在客户之中,偷偷的考察你...你可得小心注意哦!"); // 5
		g_Stage4_3_StoryText_CN.Add("呵呵...平八先生果然不是省油的灯,竟然出这招来考验我!"); // 6
		g_Stage4_3_StoryText_CN.Add("小心哦~~我告诉过你了,搞砸了,平八先生可不会饶了你!"); // 7
		g_Stage4_3_StoryText_CN.Add("先生你好~~我的车子虽然很破,但我希望你好好停...搞砸了,我可饶不了你."); // 8
		g_Stage4_3_StoryText_CN.Add("平八先生..."); // 9
		
		// Stage4_4 story
		g_Stage4_4_StoryText_CN.Clear();
		// Nine lines, 0 to 8.
		g_Stage4_4_StoryText_CN.Add("帕克,我给你的考验结束了.我正式宣布你接管我的私人饭店,别再泊车了."); // 0
		g_Stage4_4_StoryText_CN.Add("谢谢平八先生.不过,开车子是我的兴趣..."); // 1
		g_Stage4_4_StoryText_CN.Add("年青人要勇于接受挑战,而且我指的是你以后就和久美子,查尔斯平起平坐了,你了解我的意思吗?"); // 2
		g_Stage4_4_StoryText_CN.Add("是!"); // 3
		g_Stage4_4_StoryText_CN.Add("帕克,这不就是你的心愿吗?你做到了!"); // 4
		g_Stage4_4_StoryText_CN.Add("恩,我了解.我只是从来没想到,梦想成真的感觉是这么的奇怪."); // 5
		g_Stage4_4_StoryText_CN.Add("不过我所说的都从明天开始!你还是专心今天的工作吧!不然..."); // 6
		g_Stage4_4_StoryText_CN.Add("我知道.搞砸了,你可饶不了我!"); // 7
		g_Stage4_4_StoryText_CN.Add("哈哈哈!"); // 8
		
		// Stage5_1 story
		g_Stage5_1_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage5_1_StoryText_CN.Add("帕克!大事不好了!"); // 0
		g_Stage5_1_StoryText_CN.Add("怎么了?"); // 1
		g_Stage5_1_StoryText_CN.Add("查尔斯的餐厅被不名人士攻击,好多人受伤,都送往麻生久美子医院去了."); // 2
		g_Stage5_1_StoryText_CN.Add("查尔斯先生还好吗?"); // 3
		g_Stage5_1_StoryText_CN.Add("他也受伤了,正在救护车上.听说医院停车场大爆满了,状况危急,你快去帮忙呀!"); // 4
		g_Stage5_1_StoryText_CN.Add("好!"); // 5
		
		// Stage5_2 story
		g_Stage5_2_StoryText_CN.Clear();
		// Seven lines, 0 to 6.
		g_Stage5_2_StoryText_CN.Add("查尔斯!你还好吧?"); // 0
		g_Stage5_2_StoryText_CN.Add("没事~~我不要紧.你赶紧继续工作,还有很多人需要帮忙."); // 1
		g_Stage5_2_StoryText_CN.Add("来医院的车子越来越多~~帕克你要加油!"); // 2
		g_Stage5_2_StoryText_CN.Add("帕克!发生这么紧急的事情,全靠你帮忙!这次麻生久美子企业的名誉就全赌在你身上了!"); // 3
		g_Stage5_2_StoryText_CN.Add("帕克!加油!"); // 4
		g_Stage5_2_StoryText_CN.Add("加油!"); // 5
		g_Stage5_2_StoryText_CN.Add("一切交给我!"); // 6
		
		// Ending story
		g_StageEND_StoryText_CN.Clear();
		// Ending dialogue, eleven lines, 0 to 10. InitStoryText stores this list under
		// StageEnding.
		g_StageEND_StoryText_CN.Add("帕克,托你的福,伤患们都顺利进入医院,急救过后都无大碍了,呼,这下子医院的名声总算是保住了!"); // 0
		g_StageEND_StoryText_CN.Add("快别这么说,这些都是我应该做的!"); // 1
		g_StageEND_StoryText_CN.Add("哈哈,很好很好,谦虚才能成就大事业!不愧是我麻生平八看中的人选!"); // 2
		g_StageEND_StoryText_CN.Add("爸爸!"); // 3
		g_StageEND_StoryText_CN.Add("平八先生!"); // 4
		g_StageEND_StoryText_CN.Add("久美子,这次事件你处理的很好,总算没有丢我们家族的脸!"); // 5
		g_StageEND_StoryText_CN.Add("哼!爸爸你这样说就太过分了!我久美子的能力可不只是这样而已!"); // 6
		g_StageEND_StoryText_CN.Add("哈哈哈哈!"); // 7
		g_StageEND_StoryText_CN.Add("帕克,你这次的表现让我很满意,明天起,你就到我饭店工作吧!那里有更多的考验在等着你,你...想必不会让我失望吧?"); // 8
		g_StageEND_StoryText_CN.Add("是的!平八先生!我肯定不会让你失望的!(太好了,我总算又向梦想迈进了一步!我要更努力,才能让久美子跟平八先生对我刮目相看!)"); // 9
		g_StageEND_StoryText_CN.Add("哈哈哈哈,好,那我就拭目以待了!"); // 10

	}
	
	/// <summary>
	/// Mirrors InitStoryText_CN line for line: same lists, same order and the same count per stage,
	/// so index n here is the English counterpart of Chinese index n. Adding or removing a line in
	/// one routine but not the other would shift the indices for that language only.
	/// </summary>
	public static void InitStoryText_EN() //English
	{
		// Stage1_1 story
		g_Stage1_1_StoryText_CN.Clear();
		// Seven lines, 0 to 6, the same count as the Chinese Stage1_1 list.
		g_Stage1_1_StoryText_CN.Add("What a messy parking lot, how could the business be good? Let me help arrange the cars. I might be able to get into the Carl' s enterprise!"); //0
		g_Stage1_1_StoryText_CN.Add("Hey, young man! What are you doing here? You got to line up for parking. Don' t you even think of eating in this restaurant if you push your way in!"); //1
		g_Stage1_1_StoryText_CN.Add("Sorry sir, I wasn' t trying to jump the line, I' m here to help you out! Some many cars are coming and it's totally swamped! Don' t you afraid of pissing the other customers off?"); //2
		g_Stage1_1_StoryText_CN.Add("Hey, do you think I'm old? I'm the Charles of the Carl' s enterprise! Behave yourself. Stop talking if you want to help. We' ll settle this later."); //3
		g_Stage1_1_StoryText_CN.Add("(Wow, he is the famous Charles....too bad that I offended him before introducing myself to him...) Mr. Charles, not a problem at all! Can you let me be your valet boy if I help you well?"); //4
		g_Stage1_1_StoryText_CN.Add("That depends. Show me what you can do."); //5
		g_Stage1_1_StoryText_CN.Add("Deal! Please sit and watch how I perfect this for you."); // 6
		
		// Stage1_2 story
		g_Stage1_2_StoryText_CN.Clear();
		// Five lines, 0 to 4. Like every list here, it is cleared first, so loading English after
		// Chinese replaces the text rather than adding to it.
		g_Stage1_2_StoryText_CN.Add("Good morning! Mr. Charles, The business is very good today. Please don’t worry about the parking problem. It won’t happen again for I’m here!"); //0
		g_Stage1_2_StoryText_CN.Add("Hey! Young man! Don’t be too complacent. It's a holiday today. Holiday crowd is different! And I won’t forgive you if you screw up."); //1
		g_Stage1_2_StoryText_CN.Add("Don’t worry! I’m very confident and working hard."); //2
		g_Stage1_2_StoryText_CN.Add("Cool, we’ll see how it turns out."); //3
		g_Stage1_2_StoryText_CN.Add("Okay~ Go get busy on your businesses. I’ll handle the rest for you!"); //4
		
		// Stage1_3 story
		g_Stage1_3_StoryText_CN.Clear();
		// Five lines, 0 to 4.
		g_Stage1_3_StoryText_CN.Add("Parker!"); //0
		g_Stage1_3_StoryText_CN.Add("Yes sir! Mr. Charles, what can I do for you?"); //1
		g_Stage1_3_StoryText_CN.Add("Today is the discount day of our restaurant, and there will be more customers!"); //2
		g_Stage1_3_StoryText_CN.Add("OK! Please go get busy on your business! Just rely on me for the rest trivial things."); //3
		g_Stage1_3_StoryText_CN.Add("Great! Let’s see how you impress me today."); //4
		
		// Stage1_4 story
		g_Stage1_4_StoryText_CN.Clear();
		// Eight lines, 0 to 7.
		g_Stage1_4_StoryText_CN.Add("Parker! I have something to tell you."); // 0
		g_Stage1_4_StoryText_CN.Add("Sure, Mr. Charles, what is your concern?"); // 1
		g_Stage1_4_StoryText_CN.Add("The business grows a lot because of your help. Mr. Carl is very happy and he wants me to manage his hotels for him."); // 2
		g_Stage1_4_StoryText_CN.Add("That' s awesome! Congratulations!"); // 3
		g_Stage1_4_StoryText_CN.Add("Don' t say that. It is all because of your help so I want you to go with me. Didn' t you want to know Mr. Carl? There will be big chance for you to see him in the hotel! "); // 4
		g_Stage1_4_StoryText_CN.Add("Really? Thank you so much! I will do my best to help you gain credibility from Mr. Carl."); // 5
		g_Stage1_4_StoryText_CN.Add("Great! You' re very confident about yourself! But, don' t get overwhelmed! Today's work is tough. Work hard on it, and I won' t forgive you if you screw up!"); // 6
		g_Stage1_4_StoryText_CN.Add("Yes sir!"); // 7
		
		// Stage2_1 story
		g_Stage2_1_StoryText_CN.Clear();
		// Eleven lines, 0 to 10, matching the Chinese count.
		g_Stage2_1_StoryText_CN.Add("Parker! How do you feel about working in this grand international hotel of the Carl' s enterprise? "); // 0
		g_Stage2_1_StoryText_CN.Add("Indeed! This place is so glamorous and splendid."); // 1
		g_Stage2_1_StoryText_CN.Add("Stop flattering. An international hotel is different from a restaurant, and all the cars parked here are more expensive. Don' t rush around and make sure you don' t break the cars! I won' t forgive you if you screw up!"); // 2
		g_Stage2_1_StoryText_CN.Add("Hm! Charles."); // 3
		g_Stage2_1_StoryText_CN.Add("Yes sir!  Mr. Carl!"); // 4
		g_Stage2_1_StoryText_CN.Add("Why are you so nervous? How can I let you manage my hotel if you are so unstable?"); // 5
		g_Stage2_1_StoryText_CN.Add("Yes....yes....Mr. Carl."); // 6
		g_Stage2_1_StoryText_CN.Add("Stop being nervous! I won' t forgive you if you screw up!"); // 7
		g_Stage2_1_StoryText_CN.Add("Yes... yes!"); // 8
		g_Stage2_1_StoryText_CN.Add("Ha ha~ Now I know where Mr. Charles got his lines."); // 9
		g_Stage2_1_StoryText_CN.Add("Stop talking! Go get the job done!"); // 10
		
		// Stage2_2 story
		g_Stage2_2_StoryText_CN.Clear();
		// Five lines, 0 to 4.
		g_Stage2_2_StoryText_CN.Add("Parker! I didn’t know you really know the tricks of the trade! Even such a demanding job you can still handle with ease."); // 0
		g_Stage2_2_StoryText_CN.Add("Mr. Charles, you’re over praising me. I learned it all from you. I will keep working hard."); // 1
		g_Stage2_2_StoryText_CN.Add("Hm...good. That’s how young people ought to be!"); // 2
		g_Stage2_2_StoryText_CN.Add("Let’s all do our best! The Carl’s enterprise, go for it!"); // 3
		// Index 4 of Stage2_2, the fifth and last line. It pairs with Chinese index 4.
		g_Stage2_2_StoryText_CN.Add("Yeah! Go for it!");
		
		// Stage2_3 story
		g_Stage2_3_StoryText_CN.Clear();
		// Eight lines, 0 to 7. Index 4 is the ellipsis entry, as in Chinese.
		g_Stage2_3_StoryText_CN.Add("Charlie! Haven’t seen you for long!"); // 0
		g_Stage2_3_StoryText_CN.Add("Howdy! Reiko, You are still so beautiful."); // 1
		g_Stage2_3_StoryText_CN.Add("Ha ha, Mr. Carl wants me to learn hotel management from you. Hope I’ll get some help in managing my night clubs and bars."); // 2
		g_Stage2_3_StoryText_CN.Add("Hey, who is that handsome young man? He drives really well. Don’t tell me that he is the secret of how you manage this hotel."); // 3
		g_Stage2_3_StoryText_CN.Add("......"); // 4
		g_Stage2_3_StoryText_CN.Add("How do you do, Miss Reiko. I’m Parker King. I’m here to help Mr. Charles."); // 5
		g_Stage2_3_StoryText_CN.Add("Exactly! This young man helped me a lot. Parker, show off a bit of your skill to Miss Reiko."); // 6
		g_Stage2_3_StoryText_CN.Add("No problem!"); // 7
		
		// Stage2_4 story
		g_Stage2_4_StoryText_CN.Clear();
		// Eight lines, 0 to 7. Index 5 is the ellipsis entry.
		g_Stage2_4_StoryText_CN.Add("Charlie, I like Parker. Can I borrow him from you to my company for a while?"); // 0
		g_Stage2_4_StoryText_CN.Add("Uh....You will need Mr. Carl' s approval for this. Actually Mr. Carl also likes him."); // 1
		g_Stage2_4_StoryText_CN.Add("Oh~ Charlie, Please do me a favor. As long as you said OK, Mr. Carl must say Yes after I beg him."); // 2
		g_Stage2_4_StoryText_CN.Add("Uh....I' m fine on this personally....But, shouldn' t you ask Parker' s opinion?"); // 3
		g_Stage2_4_StoryText_CN.Add("I' m totally fine about it."); // 4
		g_Stage2_4_StoryText_CN.Add("......"); // 5
		g_Stage2_4_StoryText_CN.Add("Parker,  you are so nice! I will definitely make return to your kindness!"); // 6
		g_Stage2_4_StoryText_CN.Add("Damn Parker, I can' t believe you just ditched me for a girl."); // 7
		
		// Stage3_1 story
		g_Stage3_1_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage3_1_StoryText_CN.Add("Parker! Hurry up to see my bar.  Isn' t it gorgeous?"); // 0
		g_Stage3_1_StoryText_CN.Add("Oh yes! It is gorgeous! (Though not as sexy as Miss Reiko...)"); // 1
		g_Stage3_1_StoryText_CN.Add("Parker? What' s in your mind? Don' t blank out, the customers are coming. Our customers all drive high-class cars. Make sure you pay extra attention, okay?"); // 2
		g_Stage3_1_StoryText_CN.Add("Sure. Miss Reiko, I must be very careful."); // 3
		g_Stage3_1_StoryText_CN.Add("Mnn~ that' s great. I like the hard-working men the most. I might fall for you if you work well for me."); // 4
		g_Stage3_1_StoryText_CN.Add("(Wow, You don' t know that I already fall in love for you)"); // 5
		
		// Stage3_2 story
		g_Stage3_2_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage3_2_StoryText_CN.Add("Parker! You are so brilliant! If it wasn' t you last night, I really didn' t know what to do."); // 0
		g_Stage3_2_StoryText_CN.Add("Don't mention it. Miss Reiko. I just did what I' m supposed to do."); // 1
		g_Stage3_2_StoryText_CN.Add("Parker, don' t be so serious. I' m playing with you."); // 2
		g_Stage3_2_StoryText_CN.Add("Huh? Oh, that' s okay.(She seems starting to like me)"); // 3
		g_Stage3_2_StoryText_CN.Add("Okay then, I' m going to see how the customers are and just leave this place to you! If the business goes well tonight, let' s share some night snack at my place."); // 4
		g_Stage3_2_StoryText_CN.Add("Sounds nice!(Girl- of- prey are indeed different! But I like them!)"); // 5
		
		// Stage3_3 story
		g_Stage3_3_StoryText_CN.Clear();
		// Seven lines, 0 to 6.
		g_Stage3_3_StoryText_CN.Add("Hey Parker! We have something important today!"); // 0
		g_Stage3_3_StoryText_CN.Add("Huh? What is important?"); // 1
		g_Stage3_3_StoryText_CN.Add("Mr. Carl is bringing his friends to our bar. And they are all significant people driving expensive cars. Make sure you treat them well!"); // 2
		g_Stage3_3_StoryText_CN.Add("Sure! I’m not afraid of challenges!"); // 3
		g_Stage3_3_StoryText_CN.Add("Awesome and you’re so masculine~~~ I found myself like you more and more. "); // 4
		g_Stage3_3_StoryText_CN.Add("Yeah I’m not afraid of any person, except Mr. Carl..."); // 5
		g_Stage3_3_StoryText_CN.Add("Oh oh, seems I let my words slip too early..."); // 6
		
		// Stage3_4 story
		g_Stage3_4_StoryText_CN.Clear();
		// Nine lines, 0 to 8, ending with an ellipsis entry.
		g_Stage3_4_StoryText_CN.Add("Parker, it' s been a while since you started working for the Carl' s enterprise, how' s everything?"); // 0
		g_Stage3_4_StoryText_CN.Add("Mr. Carl! I' ve been very used to here and very glad to talk with you!"); // 1
		g_Stage3_4_StoryText_CN.Add("Hmm~Great. And it seems that Reiko is on the right track too. Come to help me. But I hope you gain more experience in my private club before you start to help me."); // 2
		g_Stage3_4_StoryText_CN.Add("Yes sir! Mr. Carl! Thanks for your consideration!"); // 3
		g_Stage3_4_StoryText_CN.Add("Mr. Carl~~ But I..."); // 4
		g_Stage3_4_StoryText_CN.Add("Reiko, I know you like Parker a lot and you like him differently from I do. But I do need him, and I have nothing against you like him."); // 5
		g_Stage3_4_StoryText_CN.Add("Mr. Carl~ I' m a girl and you just made me blushing with your blunt words."); // 6
		g_Stage3_4_StoryText_CN.Add("Ha ha ha!"); // 7
		g_Stage3_4_StoryText_CN.Add("......"); // 8
		
		// Stage4_1 story
		g_Stage4_1_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage4_1_StoryText_CN.Add("Parker, working in a club is a lot different with your previous experience. All the customers are my good friends and business partners. Don' t you ignore them. If you screw up, I won' t forgive you!"); // 0
		g_Stage4_1_StoryText_CN.Add("No problem, Mr. Carl.(Wow~ I' m really getting nervous now.)"); // 1
		g_Stage4_1_StoryText_CN.Add("Don' t be nervous. I don't like people that are nervous for little things. Be the best of you. Don' t learn from Charles!"); // 2
		g_Stage4_1_StoryText_CN.Add("Sure, Mr. Carl. Please feel free to do your own job now, just let me take care of this place for you. "); // 3
		g_Stage4_1_StoryText_CN.Add("Hm, good. It' s all relying on you now."); // 4
		g_Stage4_1_StoryText_CN.Add("(Man~ I' m really shocked. Can' t believe Mr. Carl could be really nice sometimes.)"); // 5
		
		// Stage4_2 story
		g_Stage4_2_StoryText_CN.Clear();
		// Nine lines, 0 to 8. Index 3 is punctuation only.
		g_Stage4_2_StoryText_CN.Add("Parker, haven' t seen you for quite a while!"); // 0
		g_Stage4_2_StoryText_CN.Add("Hi Mr. Charles, why are you here?"); // 1
		g_Stage4_2_StoryText_CN.Add("Mr. Carl is traveling abroad country now, so he wanted me to tell you that he is to let you to take over his club."); // 2
		g_Stage4_2_StoryText_CN.Add("!!!"); // 3
		g_Stage4_2_StoryText_CN.Add("Yeah, It' s my turn to call you Mr. Parker from now on."); // 4
		g_Stage4_2_StoryText_CN.Add("Oh, please don' t be like this. We are all part of the Carl' s enterprise. Let' s just respect each other and that' s enough."); // 5
		g_Stage4_2_StoryText_CN.Add("Don' t be so humble to me! You little bastard even took my lovely Miss Reiko away from me!"); // 6
		g_Stage4_2_StoryText_CN.Add("...............Ha ha!"); // 7
		g_Stage4_2_StoryText_CN.Add("Don' t be cocky! Mr. Carl won' t forgive you if you screw up."); // 8
		
		// Stage4_3 story
		g_Stage4_3_StoryText_CN.Clear();
		// Ten lines, 0 to 9.
		g_Stage4_3_StoryText_CN.Add("Parker! I miss you soooo much!"); // 0
		g_Stage4_3_StoryText_CN.Add("Oh Reiko, I miss you tooooo!"); // 1
		g_Stage4_3_StoryText_CN.Add("Hey, are you two showing off your love to me?"); // 2
		g_Stage4_3_StoryText_CN.Add("Uh, No offense, Charles."); // 3
		g_Stage4_3_StoryText_CN.Add("Hm..."); // 4
		g_Stage4_3_StoryText_CN.Add("Parker and I came to inform you that Mr. Carl said he is going to pretend as a customer to verify your performance secretly. You' ve got to be careful!"); // 5
		g_Stage4_3_StoryText_CN.Add("Mr. Carl is truly smart. He can think of such a trick to test me! "); // 6
		g_Stage4_3_StoryText_CN.Add("Be careful! I told you already! Mr. Carl won' t forgive you if you screw up!"); // 7
		g_Stage4_3_StoryText_CN.Add("Hello sir, My car is indeed not in very good shape, but I hope you park it well. I won' t forgive you if you screw up."); // 8
		g_Stage4_3_StoryText_CN.Add("Mr. Carl......."); // 9
		
		// Stage4_4 story
		g_Stage4_4_StoryText_CN.Clear();
		// Nine lines, 0 to 8.
		g_Stage4_4_StoryText_CN.Add("Parker, my examination on you is finished. I hereby officially announce that you to be the successor of my private club. Say goodbye to your little parking career. "); // 0
		g_Stage4_4_StoryText_CN.Add("Thanks, Mr. Carl. But driving is my biggest interest."); // 1
		g_Stage4_4_StoryText_CN.Add("Young men should take on challenges bravely. What I mean is that from now on you stand on equal footing with Reiko and Charles. Do you understand me?"); // 2
		g_Stage4_4_StoryText_CN.Add("Yes!"); // 3
		g_Stage4_4_StoryText_CN.Add("Isn't this your dream? You made it come true! Parker."); // 4
		g_Stage4_4_StoryText_CN.Add("Indeed and I understand this. But it’s just that I’ve never thought about the day like today, and so it feels kind of odd that my dream became true."); // 5
		g_Stage4_4_StoryText_CN.Add("But all I just said starting from tomorrow! You’d better work as hard today! Otherwise..."); // 6
		g_Stage4_4_StoryText_CN.Add("I know, you won’t forgive me if I screw up."); // 7
		g_Stage4_4_StoryText_CN.Add("Ha ha ha!"); // 8
		
		// Stage5_1 story
		g_Stage5_1_StoryText_CN.Clear();
		// Six lines, 0 to 5.
		g_Stage5_1_StoryText_CN.Add("Parker! There are bad things happen!"); // 0
		g_Stage5_1_StoryText_CN.Add("What' s the matter?"); // 1
		g_Stage5_1_StoryText_CN.Add("Charles' s restaurant was attacked by anonymous people. Lots of people were injured, and they were all sent to the Carl Hospital. "); // 2
		g_Stage5_1_StoryText_CN.Add("How' s Mr. Charles?"); // 3
		g_Stage5_1_StoryText_CN.Add("He is also injured and on the ambulance now. I heard that the hospital parking lot is swamped and the situation is really urgent. Please hurry to help there!"); // 4
		g_Stage5_1_StoryText_CN.Add("Of course!"); // 5
		
		// Stage5_2 story
		g_Stage5_2_StoryText_CN.Clear();
		// Seven lines, 0 to 6.
		g_Stage5_2_StoryText_CN.Add("Charles! Are you all right?"); // 0
		g_Stage5_2_StoryText_CN.Add("I' m fine, don' t worry about me. You should keep working hard. There are many people that need your help."); // 1
		g_Stage5_2_StoryText_CN.Add("There are more and more cars coming to the hospital. Do your best! Parker!"); // 2
		g_Stage5_2_StoryText_CN.Add("Parker! All in a sudden such an emergency happens, and it is all because of your help so we get through this difficulty this time. The honor of the Carl' s enterprise is completely tied on you!"); // 3
		g_Stage5_2_StoryText_CN.Add("Parker! Do your best!"); // 4
		g_Stage5_2_StoryText_CN.Add("Do your best!"); // 5
		g_Stage5_2_StoryText_CN.Add("Please rely fully on me!"); // 6
		
		// Ending story
		g_StageEND_StoryText_CN.Clear();
		// Ending dialogue, eleven lines, 0 to 10, the same count as the Chinese ending list under
		// StageEnding.
		g_StageEND_StoryText_CN.Add("What do I do without you, Parker? All the patients were treated in time. Well, it's great that we can keep our reputation intact."); // 0
		g_StageEND_StoryText_CN.Add("Never mind. I just did my job."); // 1
		g_StageEND_StoryText_CN.Add("Hah-hah … that's my boy. Modesty leads to success."); // 2
		g_StageEND_StoryText_CN.Add("Dad!"); // 3
		g_StageEND_StoryText_CN.Add("Mr.Carl!"); // 4
		g_StageEND_StoryText_CN.Add("Reiko, you also did well. I feel relieved that you didn't lose our face."); // 5
		g_StageEND_StoryText_CN.Add("Hey! Dad! You really think little of me! I am much more capable of than you thought."); // 6
		g_StageEND_StoryText_CN.Add("Hah-hah-hah!"); // 7
		g_StageEND_StoryText_CN.Add("Parker, you did great this time. Come to work for me in my hotel starting tomorrow. We have more challenge for you there. You won't let me down, will you?"); // 8
		g_StageEND_StoryText_CN.Add("No, Sir! I won't let you down! ( Great! I am a step closer to my dream. I need to try harder and let them look at me with new eyes.)"); // 9
		// Last line added. Once this routine returns, InitStoryText rebuilds the map over these
		// English-filled lists.
		g_StageEND_StoryText_CN.Add("Hah-hah ! Okay. I am looking forward to it."); // 10
	}
}
