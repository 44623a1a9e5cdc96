<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Result_N25715_Result_ExcelTemplate" %>
