<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Result_SOLLAZO_Result_ExcelTemplate" %>
