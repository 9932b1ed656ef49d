<%@ Page Language="C#" AutoEventWireup="false" Inherits="SellSystem.menu" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
	<ul>
		<li><a href="AddMagnize.aspx" target="main">添加期刊</a></li>
		<li><a href="ListMagnize.aspx" target="main">期刊管理</a></li>
		<li><a href="AdminTemp.aspx" target="main">添加模板</a></li>
		<li><a href="TempMagnize.aspx" target="main">模板管理</a></li>
		<li><a href="AdminType.aspx" target="main">添加栏目</a></li>
		<li><a href="TypeMagnize.aspx" target="main">栏目管理</a></li>
		<li><a href="MailMagnize.aspx" target="main">订阅邮件管理</a></li>
		<li><a href="SysConfig.aspx" target="main">系统设置</a></li>
	</ul>
</body>
</html>
