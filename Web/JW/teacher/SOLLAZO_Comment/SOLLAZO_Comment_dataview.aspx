<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_dataview" %>
